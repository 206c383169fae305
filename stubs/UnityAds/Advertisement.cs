// Stand-in for the Unity Ads package (UnityEngine.Advertisements), written from its callers in src/.
// There is no ad service here: no ad is ever ready, and Show reports Failed.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished,
	}

	public class ShowOptions
	{
		/// <summary>Called with the result of Show</summary>
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		/// <summary>Tests only: makes an ad ready and watched to the end (never set by the game)</summary>
		public static bool TestOnlyAdsFinish;

		public static bool IsReady()
		{
			return TestOnlyAdsFinish;
		}

		public static void Show(string _placementId, ShowOptions _showOptions)
		{
			ShowResult _result = TestOnlyAdsFinish ? ShowResult.Finished : ShowResult.Failed;
			if (_showOptions != null && _showOptions.resultCallback != null)
			{
				_showOptions.resultCallback(_result);
			}
		}
	}
}
