// Stand-in for the AdMob ad service: keeps the banner's state; a created banner arrives on the next frame.
using System;
using UnityEngine;

public enum AdMobAndroidAd { SmartBanner }

public enum AdMobAdPlacement { Bottom }

public static class AdMobAndroidManager
{
	public static event Action receivedAdEvent, dismissingScreenEvent;

	internal static void Received()
	{
		if (receivedAdEvent != null) receivedAdEvent();
	}
}

public static class AdMobAndroid
{
	public static string publisherId;
	public static bool bannerShown, bannerHidden;

	public static void init(string publisherId) { AdMobAndroid.publisherId = publisherId; }

	public static void createBanner(AdMobAndroidAd type, AdMobAdPlacement placement)
	{
		bannerShown = true;
		Engine.NextFrame(() => { if (bannerShown) AdMobAndroidManager.Received(); });
	}

	public static void destroyBanner() { bannerShown = false; }
	public static void hideBanner(bool hide) { bannerHidden = hide; }
	public static void refreshAd() {}
}
