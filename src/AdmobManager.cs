using System;
using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// Google AdMob interstitial and rewarded video. With TestMode the test ad units are requested from
/// a test device, so only test ads are asked for.
/// </summary>
public class AdmobManager : MonoBehaviour
{
    private const string InterstitialId = "YOUR_ADMOB_INTERSTITIAL_ID";
    private const string RewardedVideoId = "YOUR_ADMOB_REWARDED_VIDEO_ID";
    private const string TestInterstitialId = "ca-app-pub-0000000000000000/TEST_INTERSTITIAL";
    private const string TestRewardedVideoId = "ca-app-pub-0000000000000000/TEST_REWARDED_VIDEO";
    public bool TestMode = true;

    private InterstitialAd _interstitial;
    private RewardBasedVideoAd _rewardBasedVideo;
    /// <summary>
    /// Set when the shown video granted its reward. A video closed without it counts as failed.
    /// </summary>
    private bool _rewarded;

    private static AdmobManager _instance;
    public static AdmobManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<AdmobManager>();
            }

            return _instance;
        }
    }

    private void Awake()
    {
        // The rewarded video object is shared by the whole app, so the handlers are removed again
        // in OnDestroy.
        _rewardBasedVideo = RewardBasedVideoAd.Instance;
        _rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpening;
        _rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        _rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
    }

    private void OnDestroy()
    {
        if (_rewardBasedVideo != null)
        {
            _rewardBasedVideo.OnAdOpening -= HandleRewardBasedVideoOpening;
            _rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
            _rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed;
        }

        if (_interstitial != null)
        {
            _interstitial.Destroy();
        }
    }

    private AdRequest CreateRequest()
    {
        var builder = new AdRequest.Builder();
        if (TestMode)
        {
            builder.AddTestDevice(AdRequest.TestDeviceSimulator);
        }

        return builder.Build();
    }

    #region Interstitial

    /// <summary>
    /// An interstitial shows once, so every request replaces the old one with a new object.
    /// </summary>
    public void RequestInterstitial()
    {
        if (_interstitial != null)
        {
            _interstitial.Destroy();
        }

        _interstitial = new InterstitialAd(TestMode ? TestInterstitialId : InterstitialId);
        _interstitial.OnAdOpening += HandleInterstitialOpening;
        _interstitial.OnAdClosed += HandleInterstitialClosed;
        _interstitial.LoadAd(CreateRequest());
    }

    public bool InterstitialIsReady()
    {
        var isReady = _interstitial != null && _interstitial.IsLoaded();
        if (!isReady)
        {
            RequestInterstitial();
        }

        return isReady;
    }

    public bool ShowInterstitial()
    {
        if (_interstitial != null && _interstitial.IsLoaded())
        {
            _interstitial.Show();
            return true;
        }

        RequestInterstitial();
        return false;
    }

    private void HandleInterstitialOpening(object sender, EventArgs args)
    {
        AppsFlyerManager.Instance.LogAdmobInterstitialViewed();
    }

    private void HandleInterstitialClosed(object sender, EventArgs args)
    {
        AdsEventUtils.FinishInterstitialAction();
        RequestInterstitial();
    }

    #endregion

    #region Reward Based Video

    public void RequestRewardBasedVideo()
    {
        _rewardBasedVideo.LoadAd(CreateRequest(), TestMode ? TestRewardedVideoId : RewardedVideoId);
    }

    public bool VideoIsReady()
    {
        var isReady = _rewardBasedVideo.IsLoaded();
        if (!isReady)
        {
            RequestRewardBasedVideo();
        }

        return isReady;
    }

    public bool ShowRewardBasedVideo()
    {
        if (_rewardBasedVideo.IsLoaded())
        {
            _rewarded = false;
            _rewardBasedVideo.Show();
            return true;
        }

        RequestRewardBasedVideo();
        return false;
    }

    private void HandleRewardBasedVideoOpening(object sender, EventArgs args)
    {
        AppsFlyerManager.Instance.LogAdmobVideoRewardViewed();
    }

    private void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        _rewarded = true;
        AppsFlyerManager.Instance.LogAdmobVideoRewardCompleted();
        AdsEventUtils.FinishVideoAdsAction();
    }

    /// <summary>
    /// A failed load only leaves the video not ready. Only a video closed before its reward takes
    /// the fail path.
    /// </summary>
    private void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        if (!_rewarded)
        {
            AdsEventUtils.FailVideoAdsAction();
        }

        _rewarded = false;
        RequestRewardBasedVideo();
    }

    #endregion
}
