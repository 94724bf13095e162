// Stand-ins for the ad services, which can't run here and are not rebuilt: MoPub (banner and interstitials, through
// Prime31's plug-in), Unity Ads (the rewarded video) and Google Mobile Ads (a type only). Each prints what it is asked.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum MoPubAdPosition { TOP, BOTTOM }

public static class MoPub
{
	static bool interstitialLoaded;

	public static void createBanner(string adUnitId, MoPubAdPosition position)
	{
		Console.WriteLine("[MoPub] createBanner(" + adUnitId + ", " + position + ")");
		MoPubManager.Raise(() => MoPubManager.onAdLoadedEvent?.Invoke(50f));
	}

	public static void showBanner(bool shouldShow) { Console.WriteLine("[MoPub] showBanner(" + shouldShow + ")"); }

	public static void requestInterstitialAd(string adUnitId, string keywords)
	{
		Console.WriteLine("[MoPub] requestInterstitialAd(" + adUnitId + ")");
		interstitialLoaded = true;
	}

	public static void showInterstitialAd(string adUnitId)
	{
		Console.WriteLine("[MoPub] showInterstitialAd(" + adUnitId + "): " + (interstitialLoaded ? "shown" : "none loaded"));
		bool shown = interstitialLoaded;
		interstitialLoaded = false;
		MoPubManager.Raise(() => (shown ? MoPubManager.onInterstitialShownEvent : MoPubManager.onInterstitialFailedEvent)?.Invoke());
	}
}

// As Prime31's, the manager is an object of its own that raises the ad's answers in the frame after the call.
public class MoPubManager : MonoBehaviour
{
	public static Action<float> onAdLoadedEvent;
	public static Action onInterstitialShownEvent, onInterstitialFailedEvent;
	static List<Action> answers = new List<Action>();

	internal static void Raise(Action answer)
	{
		if (FindObjectOfType<MoPubManager>() == null)
		{
			GameObject manager = new GameObject("MoPubManager");
			DontDestroyOnLoad(manager);
			manager.AddComponent<MoPubManager>();
		}
		answers.Add(answer);
	}

	void Update()
	{
		List<Action> due = answers;
		answers = new List<Action>();
		due.ForEach(answer => answer());
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		// What the next video answers; the host's "skip" line or a test sets it, else the player watches to the end.
		public static ShowResult? nextResult;

		public static bool IsReady(string zoneId) { return true; }

		public static void Show(string zoneId, ShowOptions options)
		{
			ShowResult result = nextResult ?? ShowResult.Finished;
			nextResult = null;
			Console.WriteLine("[UnityAds] Show(" + zoneId + "): " + result);
			options.resultCallback(result);
		}
	}
}

namespace GoogleMobileAds.Api
{
	public class BannerView { }
}
