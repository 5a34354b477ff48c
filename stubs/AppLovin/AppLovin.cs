// Stand-in for the AppLovin Unity plugin's static AppLovin class (the AppLovin SDK is not on this
// machine). Serves test ads only: after SetSdkKey, InitializeSdk and SetTestAdsEnabled("true") a
// load makes the ad ready; otherwise nothing loads. Events go at once to the listener object by
// GameObject.Find(name).SendMessage("onAppLovinEventReceived", ev):
//   PreloadInterstitial / LoadRewardedInterstitial -> "LOADED" (or "LOADFAILED" when not serving)
//   ShowInterstitial                               -> "DISPLAYEDINTER", "HIDDENINTER"
//   ShowRewardedInterstitial                       -> "DISPLAYEDREWARDED", "REWARDAPPROVEDINFO", "HIDDENREWARDED"
// A rewarded video ends with its own hidden event, not "HIDDENINTER"/"VIDEOSTOPPED", which the
// game's listener takes as the end of an interstitial. Reset() clears the static state (the tests
// call it between tests).
using UnityEngine;

public static class AppLovin
{
    private static string _sdkKey;
    private static bool _initialized;
    private static bool _testAdsEnabled;
    private static string _listenerName;
    private static bool _interstitialReady;
    private static bool _rewardedReady;

    public static void SetSdkKey(string sdkKey)
    {
        _sdkKey = sdkKey;
    }

    public static void InitializeSdk()
    {
        _initialized = !string.IsNullOrEmpty(_sdkKey);
    }

    public static void SetTestAdsEnabled(string enabled)
    {
        _testAdsEnabled = string.Equals(enabled, "true", System.StringComparison.OrdinalIgnoreCase);
    }

    public static void SetUnityAdListener(string gameObjectName)
    {
        _listenerName = gameObjectName;
    }

    public static void PreloadInterstitial()
    {
        _interstitialReady = ServesAds();
        SendEvent(_interstitialReady ? "LOADED" : "LOADFAILED");
    }

    public static bool HasPreloadedInterstitial()
    {
        return _interstitialReady;
    }

    public static void ShowInterstitial()
    {
        if (!_interstitialReady)
        {
            return;
        }

        _interstitialReady = false;
        SendEvent("DISPLAYEDINTER");
        SendEvent("HIDDENINTER");
    }

    public static void LoadRewardedInterstitial()
    {
        _rewardedReady = ServesAds();
        SendEvent(_rewardedReady ? "LOADED" : "LOADFAILED");
    }

    public static bool IsIncentInterstitialReady()
    {
        return _rewardedReady;
    }

    public static void ShowRewardedInterstitial()
    {
        if (!_rewardedReady)
        {
            return;
        }

        _rewardedReady = false;
        SendEvent("DISPLAYEDREWARDED");
        SendEvent("REWARDAPPROVEDINFO");
        SendEvent("HIDDENREWARDED");
    }

    /// <summary>
    /// Hides the banner. No banner is ever shown here, so there is nothing to hide.
    /// </summary>
    public static void HideAd()
    {
    }

    public static void Reset()
    {
        _sdkKey = null;
        _initialized = false;
        _testAdsEnabled = false;
        _listenerName = null;
        _interstitialReady = false;
        _rewardedReady = false;
    }

    private static bool ServesAds()
    {
        return _initialized && _testAdsEnabled;
    }

    private static void SendEvent(string ev)
    {
        if (string.IsNullOrEmpty(_listenerName))
        {
            return;
        }

        var listener = GameObject.Find(_listenerName);
        if (listener != null)
        {
            listener.SendMessage("onAppLovinEventReceived", ev);
        }
    }
}
