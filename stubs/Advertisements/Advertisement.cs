// Stand-in for Unity Ads (UnityEngine.Advertisements; no ad network here): once initialized an ad is
// always ready, and showing one writes it to the log and finishes it at once (ShowResult.Finished).
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		public static bool isSupported { get { return true; } }
		public static bool isInitialized { get; private set; }

		public static void Initialize(string appId, bool testMode)
		{
			isInitialized = true;
		}

		public static bool IsReady() { return isInitialized; }

		public static void Show(string zoneId, ShowOptions options)
		{
			Debug.Log("Ad shown: " + zoneId);
			if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
	}
}
