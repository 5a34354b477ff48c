using UnityEngine;

/// <summary>
/// Wraps the AppLovin plugin for interstitial and rewarded ads. Its events arrive through
/// onAppLovinEventReceived.
/// </summary>
public class ApplovinListener : MonoBehaviour
{
    private const string SDK_KEY = "YOUR_APPLOVIN_SDK_KEY";
    public bool TestMode;
    private bool _isPreloadingRewardedVideo;
    private static ApplovinListener _instance;
    /// <summary>
    /// Set once REWARDAPPROVED has been handled, so a later REWARDAPPROVEDINFO does not grant the
    /// reward a second time. Cleared when the next rewarded video is shown.
    /// </summary>
    private bool _reward;

    public static ApplovinListener Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<ApplovinListener>();
            }

            return _instance;
        }
    }


    void Start()
    {
        // Initialize the AppLovin SDK
        AppLovin.SetSdkKey(SDK_KEY);
        AppLovin.InitializeSdk();

        // AppLovin can optionally serve sample test ads. Default for this flag is false
        AppLovin.SetTestAdsEnabled(TestMode ? "true" : "false");
        // Events are sent to the GameObject with this name. Renaming the object after Start, or
        // renaming onAppLovinEventReceived, stops reward and close events from arriving.
        AppLovin.SetUnityAdListener(name);
    }

    /// <summary>
    /// Preloading an interstitial
    /// </summary>
    public void RequestInterstitial()
    {
        AppLovin.PreloadInterstitial();
    }

    /// <summary>
    /// Preloading a video
    /// </summary>
    public void RequestVideo()
    {
        AppLovin.LoadRewardedInterstitial();
    }

    /// <summary>
    /// Check if interstitial is available
    /// </summary>
    /// <returns></returns>
    public bool IsInterstitialReady()
    {
        // A readiness miss also starts a preload, so polling this method keeps requesting
        // interstitials.
        var isReady = AppLovin.HasPreloadedInterstitial();
        if (!isReady)
        {
            RequestInterstitial();
        }

        return isReady;
    }

    /// <summary>
    /// Check if an video is available
    /// </summary>
    /// <returns></returns>
    public bool IsVideoReady()
    {
        var isReady = AppLovin.IsIncentInterstitialReady();
        if (!isReady)
        {
            RequestVideo();
        }

        return isReady;
    }

    /// <summary>
    /// show interstitial. Check first
    /// </summary>
    public bool ShowInterstitial()
    {
        if (AppLovin.HasPreloadedInterstitial())
        {
            AppLovin.ShowInterstitial();
            AppsFlyerManager.Instance.TrackInterstitialAppLovinView();

            return true;
        }
        else
        {
            AppLovin.PreloadInterstitial();
            return false;
        }
    }

    /// <summary>
    /// show video. video should be shown otherwise code should not be rewarded in android app
    /// </summary>
    public bool ShowRewardedInterstitial()
    {
        // The preloading flag is raised only on a miss and cleared when LOADED or LOADFAILED
        // arrives.
        if (AppLovin.IsIncentInterstitialReady())
        {
            _isPreloadingRewardedVideo = false;
            _reward = false;
            AppLovin.ShowRewardedInterstitial();
            AppsFlyerManager.Instance.TrackVideoRewardAppLovinViewed();
            return true;
        }
        else
        {
            _isPreloadingRewardedVideo = true;
            AppLovin.LoadRewardedInterstitial();
        }

        return false;
    }

    public void HideBanner()
    {
        AppLovin.HideAd();
    }

    public void ShowBanner()
    {
    }

    private void onAppLovinEventReceived(string ev)
    {
        // Either approval event can grant the reward. After REWARDAPPROVED has set _reward,
        // REWARDAPPROVEDINFO no longer grants for the same video.
        if (ev.Equals("REWARDAPPROVED"))
        {
            AppsFlyerManager.Instance.TrackVideoRewardAppLovinFinished();
            AdsEventUtils.FinishVideoAdsAction();
            AppLovin.LoadRewardedInterstitial();
            _reward = true;
        }
        else if (ev.Equals("REWARDAPPROVEDINFO"))
        {
            if (!_reward)
            {
                AppsFlyerManager.Instance.TrackVideoRewardAppLovinFinished();
                AdsEventUtils.FinishVideoAdsAction();
                AppLovin.LoadRewardedInterstitial();
            }
        }
        else if (string.Equals(ev, "HIDDENINTER") || string.Equals(ev, "VIDEOSTOPPED"))
        {
            // A hidden interstitial or a stopped video both count as an interstitial finish, and
            // each preloads the next interstitial.
            AdsEventUtils.FinishInterstitialAction();
            RequestInterstitial();
        }
        else
        {
            if (_isPreloadingRewardedVideo)
            {
                if (ev.Equals("LOADED"))
                {
                    _isPreloadingRewardedVideo = false;
                }
                else if (ev.Equals("LOADFAILED"))
                {
                    _isPreloadingRewardedVideo = false;
                }
            }
        }
    }
}
