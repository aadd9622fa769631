// Stand-in for the AdMob plug-in (not its code). No ad is fetched: it writes the banner and the
// interstitial it would show, and raises the events an interstitial would (loaded, opened, closed).
using System;
using UnityEngine;

public class AdMobPlugin : MonoBehaviour
{
	public enum AdSize { Banner }

	public static event Action AdLoaded, AdFailedToLoad, AdOpened, AdClosed, AdLeftApplication;
	public static event Action InterstitialLoaded, InterstitialFailedToLoad, InterstitialOpened, InterstitialClosed, InterstitialLeftApplication;

	bool interstitialLoaded;

	public void CreateBanner(string adUnitId, AdSize adSize, bool isTopPosition, string interstitialId, bool isTestDevice)
	{
		Engine.Output("[admob] " + adSize + " banner " + (isTopPosition ? "at the top" : "at the bottom"));
		if (AdLoaded != null) AdLoaded();
	}

	public void RequestInterstitial()
	{
		interstitialLoaded = true;
		if (InterstitialLoaded != null) InterstitialLoaded();
	}

	public void ShowInterstitial()
	{
		if (!interstitialLoaded) return;
		interstitialLoaded = false;
		Engine.Output("[admob] interstitial shown");
		if (InterstitialOpened != null) InterstitialOpened();
		if (InterstitialClosed != null) InterstitialClosed();
	}

	internal static void Reset()
	{
		AdLoaded = AdFailedToLoad = AdOpened = AdClosed = AdLeftApplication = null;
		InterstitialLoaded = InterstitialFailedToLoad = InterstitialOpened = InterstitialClosed = InterstitialLeftApplication = null;
	}
}
