/*
 * A lazily created singleton that sets up the Android AdMob banner once and forwards banner calls
 * to the plugin, each call guarded by GlobalConfig.AdEnabled. When an ad arrives it flags
 * GlobalConfig.IsAdShowed and broadcasts OnAdShowed to the HUD object; when an ad screen is
 * dismissed it refreshes the ad.
 */
using UnityEngine;

public class GenericAdManager
{
	public enum AdSystem
	{
		iAd, AdMob
	}
	
	private const string AD_SHOW_TIMES_VAR_NAME = "adtcr";
	    
	private const string AD_REWARD_HINT_DONE_VAR_NAME = "adrhd";
	
	private string _adMobPublishId = string.Empty;
	
	private AdMobAndroidAd _adMobBannerType;
	
	private AdMobAdPlacement _adMobPlacement = AdMobAdPlacement.Bottom;

	private float _adMobAdPosX;

	private float _adMobAdPosY;
	
	private float _screenDensity;
	
	private GameObject _controllerObj = null;
	
	private GenericAdManager ()
	{
		Initialize();
	}
	
	private static GenericAdManager _genericAdManager = null;
	
	/// <summary>
	/// Initialize runs only on the first call, so the value of AdEnabled at that moment decides
	/// whether AdMob is ever set up; later calls reuse that instance.
	/// </summary>
	public static GenericAdManager Instance()
	{
		if (_genericAdManager == null)
		{
			_genericAdManager = new GenericAdManager();
		}

		return _genericAdManager;
	}

	private void InitAdMobEnv()
	{
		// Screens wider than 480 pixels take the tablet publisher id and others the phone one;
		// FreeVersionEnabled picks the free variant. Both cases use a smart banner.
		if (Screen.width > 480)
      	{
			if (GlobalConfig.FreeVersionEnabled)
			{
		        _adMobPublishId = GlobalConfig.AdMobPublishIdForATabFr;
			}
			else
			{
		        _adMobPublishId = GlobalConfig.AdMobPublishIdForATab;
			}

			_adMobBannerType = AdMobAndroidAd.SmartBanner;
      	}
      	else
      	{
			if (GlobalConfig.FreeVersionEnabled)
			{
		        _adMobPublishId = GlobalConfig.AdMobPublishIdForAPhoneFr;
			}
			else
			{
		        _adMobPublishId = GlobalConfig.AdMobPublishIdForAPhone;
			}
			
			_adMobBannerType = AdMobAndroidAd.SmartBanner;
      	}

		AdMobAndroid.init(_adMobPublishId);

		// The handlers are added once here and never removed, which matches the singleton living
		// in a static field.
		AdMobAndroidManager.dismissingScreenEvent += OnAdMobAndroidDismissingScreenEvent;
		AdMobAndroidManager.receivedAdEvent += OnAdMobAndroidReceiveAdEvent;
	}
	
	private void Initialize()
	{
		if (!GlobalConfig.AdEnabled)
		{
			return;
		}
		
		GlobalConfig.AdSystem = AdSystem.AdMob;
		
		// Initialization for AdMob
		InitAdMobEnv();
	}

	public void DestroyAdBanner()
	{
		if (!GlobalConfig.AdEnabled)
		{
			return;
		}
		
		AdMobAndroid.destroyBanner();
	}

	public void CreateAdBanner()
	{
		if (!GlobalConfig.AdEnabled)
		{
			return;
		}
		
		// Any existing banner is destroyed before the new one is created.
		DestroyAdBanner();
		
		AdMobAndroid.createBanner(_adMobBannerType, _adMobPlacement);
	}
	
	private void OnAdMobAndroidDismissingScreenEvent()
	{
		AdMobAndroid.refreshAd();
	}

	private void OnAdMobAndroidReceiveAdEvent()
	{
		Debug.Log("OnAdMobAndroidReceiveAdEvent Called");
		SendAdShowedNotification();
	}

	public void CheckAdBannerVisibility()
	{
		if (!GlobalConfig.AdEnabled)
		{
			return;
		}
		
		AdMobAndroid.hideBanner(false);
	}
	
	private void SendAdShowedNotification()
	{
		GlobalConfig.IsAdShowed = true;
		
		GameObject objHUD = GameObject.Find("HUD");
		
		// If the scene has no HUD object, the flag is still set but no message is sent.
		if (objHUD != null)
		{
			objHUD.BroadcastMessage("OnAdShowed");
		}
	}
}
