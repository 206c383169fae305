// Stand-in for the Google Mobile Ads Unity plugin (GoogleMobileAds.Api.InterstitialAd), written from its callers in src/.
// There is no ad service here: no ad ever loads, so IsLoaded answers false and Show shows nothing.
using System;

namespace GoogleMobileAds.Api
{
	/// <summary>
	/// A full screen ad of an ad unit
	/// </summary>
	public class InterstitialAd
	{
		/// <summary>
		/// Never raised in this stub; the plugin raises it when a shown ad is closed.
		/// </summary>
		public event EventHandler<EventArgs> OnAdClosed;

		public InterstitialAd(string _adUnitId)
		{
		}

		public void LoadAd(AdRequest _request)
		{
		}

		public bool IsLoaded()
		{
			return false;
		}

		public void Show()
		{
		}

		public void Destroy()
		{
		}
	}
}
