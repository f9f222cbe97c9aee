// Replacement for the GoogleMobileAd plugin (GoogleMobileAd, GoogleMobileAdBanner, GADBannerSize,
// GADInAppResolution): own code written from the callers. An ad service is not rebuilt: every load
// finishes at once when asked, firing its events, and no ad is fetched or drawn.
using System;
using UnityEngine;

public enum GADBannerSize
{
	SMART_BANNER
}

public enum GADInAppResolution
{
	SUCCESS
}

public static class GoogleMobileAd
{
	public static event Action<string> OnAdInAppRequest;
	public static event Action OnRewardedVideoLoaded;
	public static event Action OnRewardedVideoAdClosed;
	public static event Action OnInterstitialLoaded;
	public static event Action OnInterstitialOpened;
	public static event Action OnInterstitialClosed;

	public static readonly GoogleMobileAdController controller = new GoogleMobileAdController();

	public static bool IsInited { get; private set; }

	public static void Init()
	{
		IsInited = true;
	}

	public static void AddTestDevice(string _device_id) { }
	public static void AddKeyword(string _keyword) { }
	public static void TagForChildDirectedTreatment(bool _tag) { }
	public static void SetBannersUnitID(string _android_id, string _ios_id, string _wp8_id) { }
	public static void SetInterstisialsUnitID(string _android_id, string _ios_id, string _wp8_id) { }
	public static void RecordInAppResolution(GADInAppResolution _resolution) { }

	public static GoogleMobileAdBanner CreateAdBanner(TextAnchor _anchor, GADBannerSize _size)
	{
		return new GoogleMobileAdBanner();
	}

	public static void LoadInterstitialAd()
	{
		if (OnInterstitialLoaded != null) OnInterstitialLoaded();
	}

	public static void ShowInterstitialAd()
	{
		if (OnInterstitialOpened != null) OnInterstitialOpened();
		Host.Output("ad: interstitial");
		if (OnInterstitialClosed != null) OnInterstitialClosed();
	}

	public static void LoadRewardedVideo()
	{
		if (OnRewardedVideoLoaded != null) OnRewardedVideoLoaded();
	}

	public static void ShowRewardedVideo()
	{
		if (OnRewardedVideoAdClosed != null) OnRewardedVideoAdClosed();
	}
}

public class GoogleMobileAdController
{
	public void SetRewardedVideoAdUnitID(string _id) { }
}

/// <summary>
/// A banner: once shown it is on screen, 150 pixels high.
/// </summary>
public class GoogleMobileAdBanner
{
	public event Action<GoogleMobileAdBanner> OnLoadedAction;
	public bool ShowOnLoad = true;
	public int height = 150;

	public bool IsLoaded { get; private set; }
	public bool IsOnScreen { get; private set; }

	public void Show()
	{
		if (!IsLoaded) Refresh();
		IsOnScreen = true;
	}

	public void Hide()
	{
		IsOnScreen = false;
	}

	/// <summary>
	/// Loads the banner again: at once, firing OnLoadedAction; shown then if ShowOnLoad.
	/// </summary>
	public void Refresh()
	{
		IsLoaded = true;
		if (ShowOnLoad) IsOnScreen = true;
		if (OnLoadedAction != null) OnLoadedAction(this);
	}
}
