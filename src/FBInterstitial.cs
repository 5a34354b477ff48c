using UnityEngine;
using AudienceNetwork;

/// <summary>
/// Facebook Audience Network interstitial. isLoaded is the only readiness signal, and every load
/// replaces interstitialAd with a new object.
/// </summary>
public class FBInterstitial : MonoBehaviour
{
    InterstitialAd interstitialAd;
    bool isLoaded;
    public bool Testing;
    string interstitialId;

    private static FBInterstitial _instance;
    public static FBInterstitial Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<FBInterstitial>();
            }

            return _instance;
        }
    }

    public void LoadInterstitial()
    {
        // When Testing is set, the placement id carries a test ad type prefix.
        interstitialId = Testing ? "IMG_16_9_APP_INSTALL#YOUR_FAN_PLACEMENT_ID" : "YOUR_FAN_PLACEMENT_ID";
        var ad = new InterstitialAd(interstitialId);
        interstitialAd = ad;
        ad.Register(gameObject);

        ad.InterstitialAdDidLoad = delegate ()
        {
            isLoaded = true;
        };

        ad.InterstitialAdDidFailWithError = delegate (string error)
        {
        };

        ad.InterstitialAdWillLogImpression = delegate ()
        {
            Debug.Log("fan interstitial logged impression.");
        };

        ad.InterstitialAdDidClick = delegate ()
        {
        };

        // The closed ad is disposed (not the field, which a reload may already have replaced),
        // the claim popup opens and the next ad loads.
        ad.InterstitialAdDidClose = delegate ()
        {
            ad.Dispose();
            AdsEventUtils.FinishInterstitialAction();
            LoadInterstitial();
        };

        ad.LoadAd();
    }

    public bool IsReady()
    {
        var isReady = isLoaded;
        if (!isReady)
        {
            LoadInterstitial();
        }

        return isReady;
    }

    public bool ShowInterstitial()
    {
        if (isLoaded)
        {
            // Cleared before showing, so the load started by the close handler can set it again.
            isLoaded = false;
            interstitialAd.Show();
            AppsFlyerManager.Instance.LogFacebookInterstitialViewed();
            return true;
        }

        LoadInterstitial();
        return false;
    }
}
