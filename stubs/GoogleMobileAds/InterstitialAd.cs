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
		/// <summary>Tests only: makes LoadAd succeed (never set by the game)</summary>
		public static bool TestOnlyLoadSucceeds;

		public event EventHandler<EventArgs> OnAdClosed;

		private bool isLoaded;

		public InterstitialAd(string _adUnitId)
		{
		}

		public void LoadAd(AdRequest _request)
		{
			isLoaded = TestOnlyLoadSucceeds;
		}

		public bool IsLoaded()
		{
			return isLoaded;
		}

		/// <summary>
		/// Shows a loaded ad; it is closed at once
		/// </summary>
		public void Show()
		{
			if (!isLoaded) { return; }
			isLoaded = false;
			if (OnAdClosed != null) { OnAdClosed(this, EventArgs.Empty); }
		}

		public void Destroy()
		{
			isLoaded = false;
		}
	}
}
