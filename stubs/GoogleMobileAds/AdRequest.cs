// Stand-in for the Google Mobile Ads Unity plugin (GoogleMobileAds.Api.AdRequest), written from its callers in src/.
namespace GoogleMobileAds.Api
{
	/// <summary>
	/// A request for an ad (an empty one: no targeting is used here)
	/// </summary>
	public class AdRequest
	{
		private AdRequest()
		{
		}

		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}
}
