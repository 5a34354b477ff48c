/*
 * Wraps the Unity Monetization interstitial placement. IsReady and ShowAdWhenReady ask
 * Monetization about the placement, and RequestInterstitial initializes Monetization with the game
 * ID and TestMode flag, which is how this wrapper asks for ads. A finished ad fires
 * AdsEventUtils.FinishInterstitialAction and requests again.
 */
using UnityEngine;
using UnityEngine.Monetization;

public class InterstitialAdsUnity : MonoBehaviour
{
    private const string gameID = "YOUR_UNITY_GAME_ID";
    string placementId = "interstitialVideo";
    public bool TestMode = true;

    private static InterstitialAdsUnity _instance;
    public static InterstitialAdsUnity Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<InterstitialAdsUnity>();
            }

            return _instance;
        }
    }

    void Awake()
    {
    }

    void Start()
    {
    }

    public bool ShowAdWhenReady()
    {
        // Returns false without requesting anything, unlike IsReady.
        if (!Monetization.IsReady(placementId))
        {
            return false;
        }

        if (Monetization.GetPlacementContent(placementId) is ShowAdPlacementContent ad)
        {
            ad.Show(AdFinished);
            AppsFlyerManager.Instance.TrackInterstitialUnityView();
        }

        return true;
    }

    void AdFinished(ShowResult result)
    {
        // Skipped or failed results neither fire the finish action nor request again.
        if (result == ShowResult.Finished)
        {
            AdsEventUtils.FinishInterstitialAction();
            RequestInterstitial();
        }
    }

    public bool IsReady()
    {
        var isReady = Monetization.IsReady(placementId);
        if (!isReady)
        {
            RequestInterstitial();
        }

        return isReady;
    }

    public void RequestInterstitial()
    {
        Monetization.Initialize(gameID, TestMode);
    }
}
