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
		public static bool IsReady()
		{
			return false;
		}

		/// <summary>
		/// _placementId is ignored here; Unity Ads shows the ad of that placement.
		/// </summary>
		public static void Show(string _placementId, ShowOptions _showOptions)
		{
			if (_showOptions != null && _showOptions.resultCallback != null)
			{
				_showOptions.resultCallback(ShowResult.Failed);
			}
		}
	}
}
