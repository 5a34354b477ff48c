/*
 * Wraps the Unity Monetization rewarded placement. IsReady asks Monetization about the placement
 * and reinitializes it with the game ID and TestMode when it is not ready. ShowVideoAds shows the
 * placement content. A Finished result tracks the view, grants the reward through
 * AdsEventUtils.FinishVideoAdsAction and requests again.
 */
using UnityEngine;
using UnityEngine.Monetization;

public class RewardAdsUnity : MonoBehaviour
{
    private const string gameID = "YOUR_UNITY_GAME_ID";
    string placementId = "rewardedVideo";
    public bool TestMode = true;

    private static RewardAdsUnity _instance;
    public static RewardAdsUnity Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<RewardAdsUnity>();
            }

            return _instance;
        }
    }

    void Awake()
    {
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    public bool ShowVideoAds()
    {
        // Going through IsReady means a miss also starts a new Monetization initialization.
        if (!IsReady())
        {
            return false;
        }

        var ad = Monetization.GetPlacementContent(placementId) as ShowAdPlacementContent;

        if (ad != null) ad.Show(AdFinished);
        return true;
    }


    public bool IsReady()
    {
        var isReady = Monetization.IsReady(placementId);
        if (!isReady)
        {
            RequestVideoAds();
        }

        return isReady;
    }

    void AdFinished(ShowResult result)
    {
        // Only a fully watched ad grants the reward; skipped or failed ones do not.
        if (result == ShowResult.Finished)
        {
            // reward code
            AppsFlyerManager.Instance.TrackVideoRewardUnityFinished();
            AdsEventUtils.FinishVideoAdsAction();

            RequestVideoAds();
        }
    }

    public void RequestVideoAds()
    {
        Monetization.Initialize(gameID, TestMode);
    }
}
