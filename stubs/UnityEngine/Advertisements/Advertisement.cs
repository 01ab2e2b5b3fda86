// Stand-in for UnityEngine.Advertisements.Advertisement (Unity Ads): initialised and ready after Initialize; Show answers through resultCallback with Finished, unless a test sets showResult.
using System;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		// What the next shown video ends with; only a test sets another value.
		public static ShowResult showResult = ShowResult.Finished;

		public static bool isSupported
		{
			get { return true; }
		}

		public static bool isInitialized { get; private set; }

		// A video ends as soon as it is shown, so none is ever showing between calls.
		public static bool isShowing
		{
			get { return false; }
		}

		public static void Initialize(string gameId, bool testMode)
		{
			isInitialized = true;
			Debug.Log("Advertisement: initialised for game " + gameId + (testMode ? " in test mode" : ""));
		}

		public static bool IsReady()
		{
			return isInitialized;
		}

		public static void Show(string placementId, ShowOptions showOptions)
		{
			Debug.Log("Advertisement: showing " + (placementId ?? "the default placement"));
			ShowResult result = isInitialized ? showResult : ShowResult.Failed;
			if (showOptions != null && showOptions.resultCallback != null)
			{
				showOptions.resultCallback(result);
			}
		}
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished,
	}
}
