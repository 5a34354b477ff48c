using UnityEngine;
using AudienceNetwork;

/// <summary>
/// Facebook Audience Network rewarded video. isLoaded is the only readiness signal, and every load
/// replaces rewardedVideoAd with a new object.
/// </summary>
public class FBRewardVideo : MonoBehaviour
{
    RewardedVideoAd rewardedVideoAd;
    bool isLoaded;
    bool didClose;
    public bool Testing;
    string videoId;

    private static FBRewardVideo _instance;
    public static FBRewardVideo Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<FBRewardVideo>();
            }

            return _instance;
        }
    }

    void Start()
    {
    }

    public void LoadRewardedVideo()
    {
        // When Testing is set, the placement id carries a test ad type prefix.
        videoId = Testing ? "VID_HD_16_9_15S_LINK#YOUR_FAN_PLACEMENT_ID" : "YOUR_FAN_PLACEMENT_ID";
        var rewardData = new RewardData {
            UserId = "USER_ID",
            Currency = "REWARD_ID",
        };
        rewardedVideoAd = new RewardedVideoAd(videoId, rewardData);
        var ad = rewardedVideoAd;
        rewardedVideoAd.Register(gameObject);

        // All callbacks are assigned before LoadAd, so the load event cannot fire before its
        // handler exists.
        // Only the ad held now makes the video ready, not an earlier one that loads late.
        rewardedVideoAd.RewardedVideoAdDidLoad = delegate ()
        {
            if (ad == rewardedVideoAd)
            {
                isLoaded = true;
            }
        };

        rewardedVideoAd.RewardedVideoAdDidFailWithError = delegate (string error)
        {
        };

        rewardedVideoAd.RewardedVideoAdWillLogImpression = delegate ()
        {
            Debug.Log("fan logged impression.");
        };

        rewardedVideoAd.RewardedVideoAdDidClick = delegate ()
        {
        };

        // The closed ad object is disposed, not the one a reload may have put in its place.
        // Showing it again needs a fresh LoadRewardedVideo.
        rewardedVideoAd.RewardedVideoAdDidClose = delegate ()
        {
            didClose = true;
            ad.Dispose();
        };

        rewardedVideoAd.RewardedVideoAdDidSucceed = delegate ()
        {
            AppsFlyerManager.Instance.TrackVideoRewardFANFinished();
            AdsEventUtils.FinishVideoAdsAction();
            // Loads the next ad right after the reward, which replaces rewardedVideoAd with a new
            // instance.
            LoadRewardedVideo();
        };

        rewardedVideoAd.RewardedVideoAdDidFail = AdsEventUtils.FailVideoAdsAction;

        rewardedVideoAd.rewardedVideoAdActivityDestroyed = delegate ()
        {
        };

        rewardedVideoAd.LoadAd();
    }

    public bool IsReady()
    {
        var isReady = isLoaded;
        if (!isReady)
        {
            // Every miss starts a new load, so repeated checks before the first load finishes
            // create repeated ad objects.
            LoadRewardedVideo();
        }

        return isReady;
    }

    public bool ShowRewardedVideo()
    {
        if (isLoaded)
        {
            rewardedVideoAd.Show();
            AppsFlyerManager.Instance.TrackVideoRewardFANViewed();

            // Cleared right after showing, so a second call cannot show the same ad again and
            // instead starts a reload.
            isLoaded = false;
            return true;
        }

        LoadRewardedVideo();
        return false;
    }
}
