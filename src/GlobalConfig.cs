/*
 * Static build and runtime switches for ads, purchases and screen size, read directly by other
 * classes.
 */
using UnityEngine;

public static class GlobalConfig
{
	public static bool HDVersionEnabled = false;
	
	/// <summary>
	/// Picks between the free and paid AdMob ids in GenericAdManager and between the prf_ and pr_
	/// product prefixes in StoreManager. When true, BuyNoAds opens the paid app page instead of
	/// making a purchase.
	/// </summary>
	public static bool FreeVersionEnabled = true;
	
	/// <summary>
	/// Checked before every ad call; StoreManager sets it to false once the full version is bought.
	/// </summary>
	public static bool AdEnabled = true;
	
	public static bool EnableAdInLimitedFreeTime = false;
	
	public static bool EnableIAP = false;
	
	public static Vector2 ScreenSizeTargeted = new Vector2(640f, 960f);
	
	public static string AdMobPublishIdForIPhoneFr = "YOUR_ADMOB_PUBLISHER_ID_IPHONE_FREE";
	
	public static string AdMobPublishIdForIPadFr = "YOUR_ADMOB_PUBLISHER_ID_IPAD_FREE";
	
	public static string AdMobPublishIdForIPhone = "YOUR_ADMOB_PUBLISHER_ID_IPHONE";
	
	public static string AdMobPublishIdForIPad = "YOUR_ADMOB_PUBLISHER_ID_IPAD";
	
	/// <summary>
	/// GenericAdManager picks one of these four Android ids by screen width and FreeVersionEnabled.
	/// </summary>
	public static string AdMobPublishIdForAPhoneFr = "YOUR_ADMOB_PUBLISHER_ID_ANDROID";
	
	public static string AdMobPublishIdForATabFr = "YOUR_ADMOB_PUBLISHER_ID_ANDROID";
	
	public static string AdMobPublishIdForAPhone = "YOUR_ADMOB_PUBLISHER_ID_ANDROID";
	
	public static string AdMobPublishIdForATab = "YOUR_ADMOB_PUBLISHER_ID_ANDROID";
	
	public static string AdWhirlSDKKeyForIPhone = "YOUR_ADWHIRL_SDK_KEY_IPHONE";
	
	public static string AdWhirlSDKKeyForIPhoneFr = "YOUR_ADWHIRL_SDK_KEY_IPHONE_FREE";
	
	public static string AdWhirlSDKKeyForIPad = "YOUR_ADWHIRL_SDK_KEY_IPAD";
	
	public static string AdWhirlSDKKeyForIPadFr = "YOUR_ADWHIRL_SDK_KEY_IPAD_FREE";
	
	public static string AdWhirlSDKKeyForAPhone = string.Empty;
	
	public static string AdWhirlSDKKeyForAPhoneFr = string.Empty;
	
	public static string AdWhirlSDKKeyForATab = string.Empty;
	
	public static string AdWhirlSDKKeyForATabFr = string.Empty;
	
	/// <summary>
	/// GenericAdManager overwrites this with AdMob when ads are enabled.
	/// </summary>
	public static GenericAdManager.AdSystem AdSystem = GenericAdManager.AdSystem.AdMob;
	
	public static bool IAdSupported = false;
	
	public static bool AdMobSupported = false;
	
	/// <summary>
	/// Set to true by GenericAdManager when an ad is received.
	/// </summary>
	public static bool IsAdShowed = false;
	
	public static float FinalDirPromptColorA = 0f;
}
