// Stand-in for the Unity Ads service (UnityEngine.Advertisements), which can't be had here:
// Initialize marks it initialised, an ad is ready once it is, and Show runs the ad to its end.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isInitialized;

		public static void Initialize(string gameId, bool testMode)
		{
			isInitialized = true;
			Debug.Log("Ads: initialised");
		}

		public static bool IsReady(string placementId) { return isInitialized; }

		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Log("Ads: showing " + placementId);
			options.resultCallback(ShowResult.Finished);
		}
	}
}
