// Stand-in for the AdMob plug-in: Init, the interstitial, and the banner component that answers
// StartBanner and HideBanners. Nothing is shown; each call is printed.
using System;
using UnityEngine;

public static class GoogleMobileAd
{
	public static bool IsInited;

	public static void Init() { IsInited = true; }

	public static void StartInterstitialAd() { Console.WriteLine("Interstitial ad shown"); }
}

public class GoogleMobileAdBanner : MonoBehaviour
{
	public bool shown;

	void StartBanner() { shown = true; }

	void HideBanners() { shown = false; }
}
