// Stand-in for the Unity Ads service (not the service): it prints each ad it shows. A video's
// result comes on the next frame, as a real one ends after it is watched, and it is the one that
// the setting ADS_RESULT names: finished (when unset), skipped, failed, or none for no ad ready.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		private static string Setting()
		{
			string value = Environment.GetEnvironmentVariable("ADS_RESULT");
			return string.IsNullOrEmpty(value) ? "finished" : value.ToLowerInvariant();
		}

		public static bool IsReady(string placementId)
		{
			return Setting() != "none";
		}

		public static void Show(string placementId)
		{
			Show(placementId, null);
		}

		public static void Show(string placementId, ShowOptions showOptions)
		{
			Console.WriteLine("ad: " + placementId);
			if (showOptions == null || showOptions.resultCallback == null) { return; }
			string setting = Setting();
			ShowResult result = setting == "skipped" ? ShowResult.Skipped : setting == "failed" ? ShowResult.Failed : ShowResult.Finished;
			Action<ShowResult> callback = showOptions.resultCallback;
			Engine.nextFrame.Add(() => callback(result));
		}

		public static class Banner
		{
			internal static bool shown;

			public static void Show(string placementId)
			{
				if (!shown) { Console.WriteLine("ad: banner shown (" + placementId + ")"); }
				shown = true;
			}

			public static void Hide()
			{
				if (shown) { Console.WriteLine("ad: banner hidden"); }
				shown = false;
			}
		}
	}
}
