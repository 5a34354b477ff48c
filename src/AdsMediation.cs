/*
 * Routes ad preloads, displays and readiness checks to the Unity, FAN, AppLovin and Admob wrappers
 * according to the AdsType set on this component. Start schedules the first interstitial and
 * rewarded preloads after a delay. Game code then calls ShowInterstitialAds or VideoMediation to
 * display an ad, and IsInterstitialReady or IsRewardVideoReady to ask first. Single-network modes
 * talk to one wrapper. Multi-network modes try the wrappers in the order the AdsType name lists
 * and stop at the first that shows. Each wrapper is reached through its own lazily found Instance,
 * so every wrapper the chosen mode touches has to be present in the scene, or the call hits a null
 * reference.
 */
using System;
using UnityEngine;

public class AdsMediation : MonoBehaviour
{
    /// <summary>
    /// Public, so Unity serializes it and it can be set in the Inspector. It picks both which
    /// networks are used and, in multi-network modes, their priority. It is read afresh on every
    /// call, so changing it at runtime affects the next request or show.
    /// </summary>
    public AdsType AdsType;
    private static AdsMediation _instance;
    public static AdsMediation Instance
    {
        get
        {
            // Found by scanning the scene on first use and then cached. Unity's overloaded null
            // check treats a destroyed instance as null, so the scene is searched again, and the
            // getter returns null when no AdsMediation exists.
            if (_instance == null)
            {
                _instance = FindObjectOfType<AdsMediation>();
            }

            return _instance;
        }
    }

    private void Awake()
    {
    }

    private void Start()
    {
        // Interstitial preloading is not scheduled at all when the remove-ads flag is already set
        // at startup. Rewarded videos are still scheduled below, whatever the flag says.
        if (!PlayerPrefsManager.Instance.GetRemoveAds)
        {
            // Invoke finds the method by this name string, so renaming RequestInterstitialAds
            // without updating the string stops the preload. The first request runs 15 seconds
            // after Start.
            Invoke("RequestInterstitialAds", 15);
        }

        // Rewarded preloading starts 18 seconds after Start, 3 seconds after the interstitial one,
        // and also depends on the method name string matching.
        Invoke("RequestVideoAds", 18);
    }

    #region Get Ads Type

    private void GetAdsTypeFromRemote()
    {
    }

    #endregion


    #region Media

    private void RequestInterstitialAds()
    {
        // The flag is checked again when the delayed call runs, so a flag set during the 15 second
        // wait still stops the request.
        if (PlayerPrefsManager.Instance.GetRemoveAds)
        {
            return;
        }

        // Single-network modes preload only their one network. An AdsType value matched by no
        // branch here makes this method do nothing, whereas the show and readiness methods throw
        // for such a value.
        if (AdsType == AdsType.OnlyFAN)
        {
            FBInterstitial.Instance.LoadInterstitial();
        }
        else if (AdsType == AdsType.OnlyUnity)
        {
            InterstitialAdsUnity.Instance.RequestInterstitial();
        }
        else if (AdsType == AdsType.OnlyApplovin)
        {
            ApplovinListener.Instance.RequestInterstitial();
        }
        else if (AdsType == AdsType.OnlyAdmob)
        {
            AdmobManager.Instance.RequestInterstitial();
        }
        else if (AdsType == AdsType.Unity_FAN_AppLovin_Admob || AdsType == AdsType.Unity_AppLovin_FAN_Admob ||
                 AdsType == AdsType.FAN_Unity_AppLovin_Admob || AdsType == AdsType.FAN_AppLovin_Unity_Admob ||
                 AdsType == AdsType.AppLovin_FAN_Unity_Admob || AdsType == AdsType.AppLovin_Unity_FAN_Admob)
        {
            // In these six four-network modes only Unity, FAN and AppLovin are preloaded, whatever
            // their priority order. Admob gets no request here and is only consulted through
            // InterstitialIsReady when a show chain reaches it.
            InterstitialAdsUnity.Instance.RequestInterstitial();
            FBInterstitial.Instance.LoadInterstitial();
            ApplovinListener.Instance.RequestInterstitial();
        }
        else if (AdsType == AdsType.Unity_FAN_Admob || AdsType == AdsType.FAN_Unity_Admob)
        {
            // The three-network modes preload Admob together with Unity and FAN.
            InterstitialAdsUnity.Instance.RequestInterstitial();
            FBInterstitial.Instance.LoadInterstitial();
            AdmobManager.Instance.RequestInterstitial();
        }
    }

    /// <summary>
    /// Mirrors RequestInterstitialAds for rewarded videos but has no remove-ads check, so rewarded
    /// ads are still requested for players who removed ads.
    /// </summary>
    private void RequestVideoAds()
    {
        if (AdsType == AdsType.OnlyFAN)
        {
            FBRewardVideo.Instance.LoadRewardedVideo();
        }
        else if (AdsType == AdsType.OnlyUnity)
        {
            RewardAdsUnity.Instance.RequestVideoAds();
        }
        else if (AdsType == AdsType.OnlyApplovin)
        {
            ApplovinListener.Instance.RequestVideo();
        }
        else if (AdsType == AdsType.OnlyAdmob)
        {
            AdmobManager.Instance.RequestRewardBasedVideo();
        }
        else if (AdsType == AdsType.Unity_FAN_AppLovin_Admob || AdsType == AdsType.Unity_AppLovin_FAN_Admob ||
                 AdsType == AdsType.FAN_Unity_AppLovin_Admob || AdsType == AdsType.FAN_AppLovin_Unity_Admob ||
                 AdsType == AdsType.AppLovin_FAN_Unity_Admob || AdsType == AdsType.AppLovin_Unity_FAN_Admob)
        {
            // As with interstitials, the four-network modes leave Admob out of the preload. The
            // order of these calls does not set priority, which is applied only at show time.
            RewardAdsUnity.Instance.RequestVideoAds();
            FBRewardVideo.Instance.LoadRewardedVideo();
            ApplovinListener.Instance.RequestVideo();
        }
        else if (AdsType == AdsType.Unity_FAN_Admob || AdsType == AdsType.FAN_Unity_Admob)
        {
            FBRewardVideo.Instance.LoadRewardedVideo();
            RewardAdsUnity.Instance.RequestVideoAds();
            AdmobManager.Instance.RequestRewardBasedVideo();
        }
    }

    /// <summary>
    /// Displays at most one interstitial. Each wrapper's show method returns true when it displayed
    /// an ad, so a false result moves on to the next network in the AdsType order. If no network is
    /// ready, nothing is shown and no error is raised.
    /// </summary>
    public void ShowInterstitialAds()
    {
        switch (AdsType)
        {
            // Single-network cases call the show method directly and ignore its result, with no
            // readiness check first.
            case AdsType.OnlyFAN:
                FBInterstitial.Instance.ShowInterstitial();
                break;
            case AdsType.OnlyUnity:
                InterstitialAdsUnity.Instance.ShowAdWhenReady();
                break;
            case AdsType.OnlyApplovin:
                ApplovinListener.Instance.ShowInterstitial();
                break;
            case AdsType.OnlyAdmob:
                AdmobManager.Instance.ShowInterstitial();
                break;
            case AdsType.Unity_FAN_AppLovin_Admob:
                // Example: Unity is not ready, so ShowAdWhenReady returns false. FBInterstitial
                // then shows and returns true, so AppLovin and Admob are never touched. When
                // AppLovin is reached with nothing preloaded, its ShowInterstitial starts a new
                // preload before returning false.
                if (!InterstitialAdsUnity.Instance.ShowAdWhenReady())
                {
                    if (!FBInterstitial.Instance.ShowInterstitial())
                    {
                        if (!ApplovinListener.Instance.ShowInterstitial())
                        {
                            // Admob, last in every chain, is the one network checked with a
                            // readiness call before its show call rather than by the show call's
                            // return value.
                            if (AdmobManager.Instance.InterstitialIsReady())
                                AdmobManager.Instance.ShowInterstitial();
                        }
                    }
                }

                break;
            case AdsType.Unity_AppLovin_FAN_Admob:
                // Same chain as the case above, with AppLovin tried before FAN.
                if (!InterstitialAdsUnity.Instance.ShowAdWhenReady())
                {
                    if (!ApplovinListener.Instance.ShowInterstitial())
                    {
                        if (!FBInterstitial.Instance.ShowInterstitial())
                        {
                            if (AdmobManager.Instance.InterstitialIsReady())
                                AdmobManager.Instance.ShowInterstitial();
                        }
                    }
                }

                break;
            case AdsType.FAN_Unity_AppLovin_Admob:
                if (!FBInterstitial.Instance.ShowInterstitial())
                {
                    if (!InterstitialAdsUnity.Instance.ShowAdWhenReady())
                    {
                        if (!ApplovinListener.Instance.ShowInterstitial())
                        {
                            if (AdmobManager.Instance.InterstitialIsReady())
                                AdmobManager.Instance.ShowInterstitial();
                        }
                    }
                }

                break;
            case AdsType.FAN_AppLovin_Unity_Admob:
                if (!FBInterstitial.Instance.ShowInterstitial())
                {
                    if (!ApplovinListener.Instance.ShowInterstitial())
                    {
                        if (!InterstitialAdsUnity.Instance.ShowAdWhenReady())
                        {
                            if (AdmobManager.Instance.InterstitialIsReady())
                                AdmobManager.Instance.ShowInterstitial();
                        }
                    }
                }

                break;
            case AdsType.AppLovin_FAN_Unity_Admob:
                if (!ApplovinListener.Instance.ShowInterstitial())
                {
                    if (!FBInterstitial.Instance.ShowInterstitial())
                    {
                        if (!InterstitialAdsUnity.Instance.ShowAdWhenReady())
                        {
                            if (AdmobManager.Instance.InterstitialIsReady())
                                AdmobManager.Instance.ShowInterstitial();
                        }
                    }
                }

                break;
            case AdsType.AppLovin_Unity_FAN_Admob:
                if (!ApplovinListener.Instance.ShowInterstitial())
                {
                    if (!InterstitialAdsUnity.Instance.ShowAdWhenReady())
                    {
                        if (!FBInterstitial.Instance.ShowInterstitial())
                        {
                            if (AdmobManager.Instance.InterstitialIsReady())
                                AdmobManager.Instance.ShowInterstitial();
                        }
                    }
                }

                break;
            case AdsType.Unity_FAN_Admob:
                // Three-network modes have no AppLovin step; Admob still comes last.
                if (!InterstitialAdsUnity.Instance.ShowAdWhenReady())
                {
                    if (!FBInterstitial.Instance.ShowInterstitial())
                    {
                        if (AdmobManager.Instance.InterstitialIsReady())
                            AdmobManager.Instance.ShowInterstitial();
                    }
                }

                break;
            case AdsType.FAN_Unity_Admob:
                if (!FBInterstitial.Instance.ShowInterstitial())
                {
                    if (!InterstitialAdsUnity.Instance.ShowAdWhenReady())
                    {
                        if (AdmobManager.Instance.InterstitialIsReady())
                            AdmobManager.Instance.ShowInterstitial();
                    }
                }

                break;
            default:
                // Reached for any AdsType value without a case above. A new mode therefore needs a
                // case here, in VideoMediation and in both readiness methods.
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Rewarded counterpart of ShowInterstitialAds, with the same fallback order. The reward is not
    /// granted here: in the shown wrappers, each network's completion callback calls
    /// AdsEventUtils.FinishVideoAdsAction.
    /// </summary>
    public void VideoMediation()
    {
        switch (AdsType)
        {
            case AdsType.OnlyFAN:
                FBRewardVideo.Instance.ShowRewardedVideo();
                break;
            case AdsType.OnlyUnity:
                RewardAdsUnity.Instance.ShowVideoAds();
                break;
            case AdsType.OnlyApplovin:
                // AppLovin's rewarded video is shown through its rewarded interstitial call, which
                // is reloaded after a reward event.
                ApplovinListener.Instance.ShowRewardedInterstitial();
                break;
            case AdsType.OnlyAdmob:
                AdmobManager.Instance.ShowRewardBasedVideo();
                break;
            case AdsType.Unity_FAN_AppLovin_Admob:
                // RewardAdsUnity.ShowVideoAds goes through IsReady, so a Unity miss here also
                // starts a Unity reinitialization before falling through. FBRewardVideo and
                // AppLovin likewise request a new load when they return false.
                if (!RewardAdsUnity.Instance.ShowVideoAds())
                {
                    if (!FBRewardVideo.Instance.ShowRewardedVideo())
                    {
                        if (!ApplovinListener.Instance.ShowRewardedInterstitial())
                        {
                            if (AdmobManager.Instance.VideoIsReady())
                                AdmobManager.Instance.ShowRewardBasedVideo();
                        }
                    }
                }

                break;
            case AdsType.Unity_AppLovin_FAN_Admob:
                if (!RewardAdsUnity.Instance.ShowVideoAds())
                {
                    if (!ApplovinListener.Instance.ShowRewardedInterstitial())
                    {
                        if (!FBRewardVideo.Instance.ShowRewardedVideo())
                        {
                            if (AdmobManager.Instance.VideoIsReady())
                                AdmobManager.Instance.ShowRewardBasedVideo();
                        }
                    }
                }

                break;
            case AdsType.FAN_Unity_AppLovin_Admob:
                if (!FBRewardVideo.Instance.ShowRewardedVideo())
                {
                    if (!RewardAdsUnity.Instance.ShowVideoAds())
                    {
                        if (!ApplovinListener.Instance.ShowRewardedInterstitial())
                        {
                            if (AdmobManager.Instance.VideoIsReady())
                                AdmobManager.Instance.ShowRewardBasedVideo();
                        }
                    }
                }

                break;
            case AdsType.FAN_AppLovin_Unity_Admob:
                if (!FBRewardVideo.Instance.ShowRewardedVideo())
                {
                    if (!ApplovinListener.Instance.ShowRewardedInterstitial())
                    {
                        if (!RewardAdsUnity.Instance.ShowVideoAds())
                        {
                            if (AdmobManager.Instance.VideoIsReady())
                                AdmobManager.Instance.ShowRewardBasedVideo();
                        }
                    }
                }

                break;
            case AdsType.AppLovin_FAN_Unity_Admob:
                if (!ApplovinListener.Instance.ShowRewardedInterstitial())
                {
                    if (!FBRewardVideo.Instance.ShowRewardedVideo())
                    {
                        if (!RewardAdsUnity.Instance.ShowVideoAds())
                        {
                            if (AdmobManager.Instance.VideoIsReady())
                                AdmobManager.Instance.ShowRewardBasedVideo();
                        }
                    }
                }

                break;
            case AdsType.AppLovin_Unity_FAN_Admob:
                if (!ApplovinListener.Instance.ShowRewardedInterstitial())
                {
                    if (!RewardAdsUnity.Instance.ShowVideoAds())
                    {
                        if (!FBRewardVideo.Instance.ShowRewardedVideo())
                        {
                            if (AdmobManager.Instance.VideoIsReady())
                                AdmobManager.Instance.ShowRewardBasedVideo();
                        }
                    }
                }

                break;
            case AdsType.Unity_FAN_Admob:
                if (!RewardAdsUnity.Instance.ShowVideoAds())
                {
                    if (!FBRewardVideo.Instance.ShowRewardedVideo())
                    {
                        if (AdmobManager.Instance.VideoIsReady())
                            AdmobManager.Instance.ShowRewardBasedVideo();
                    }
                }

                break;
            case AdsType.FAN_Unity_Admob:
                if (!FBRewardVideo.Instance.ShowRewardedVideo())
                {
                    if (!RewardAdsUnity.Instance.ShowVideoAds())
                    {
                        if (AdmobManager.Instance.VideoIsReady())
                            AdmobManager.Instance.ShowRewardBasedVideo();
                    }
                }

                break;
            default:
                // As in ShowInterstitialAds, unlisted modes throw instead of showing nothing.
                throw new ArgumentOutOfRangeException();
        }
    }

    #endregion

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Returns true when at least one network of the current mode reports a rewarded video ready;
    /// each case returns false only if every listed check fails. The &amp;&amp; operator stops at
    /// the first ready network, so later networks are not queried.
    /// </summary>
    public bool IsRewardVideoReady()
    {
        switch (AdsType)
        {
            case AdsType.OnlyFAN:
                // Single-network modes simply mirror that one network's readiness.
                if (!FBRewardVideo.Instance.IsReady())
                {
                    return false;
                }
                break;
            case AdsType.OnlyUnity:
                if (!RewardAdsUnity.Instance.IsReady())
                {
                    return false;
                }
                break;
            case AdsType.OnlyApplovin:
                if (!ApplovinListener.Instance.IsVideoReady())
                {
                    return false;
                }
                break;
            case AdsType.OnlyAdmob:
                if (!AdmobManager.Instance.VideoIsReady())
                {
                    return false;
                }
                break;
            case AdsType.Unity_FAN_AppLovin_Admob:
                // Example: Unity is not ready and FAN is ready. RewardAdsUnity.IsReady returns
                // false and calls RequestVideoAds, then FBRewardVideo.IsReady returns true and
                // evaluation stops. AppLovin and Admob are never asked, and the method returns
                // true. Asking for readiness therefore also starts loads on every network checked
                // before the first ready one.
                if (!RewardAdsUnity.Instance.IsReady() && !FBRewardVideo.Instance.IsReady()
                                                       && !ApplovinListener.Instance.IsVideoReady() &&
                                                       !AdmobManager.Instance.VideoIsReady())
                {
                    return false;
                }
                break;
            case AdsType.Unity_AppLovin_FAN_Admob:
                if (!RewardAdsUnity.Instance.IsReady() && !ApplovinListener.Instance.IsVideoReady()
                                                       && !FBRewardVideo.Instance.IsReady() &&
                                                       !AdmobManager.Instance.VideoIsReady())
                {
                    return false;
                }
                break;
            case AdsType.FAN_Unity_AppLovin_Admob:
                if (!FBRewardVideo.Instance.IsReady() && !RewardAdsUnity.Instance.IsReady()
                                                      && !ApplovinListener.Instance.IsVideoReady() &&
                                                      !AdmobManager.Instance.VideoIsReady())
                {
                    return false;
                }
                break;
            case AdsType.FAN_AppLovin_Unity_Admob:
                if (!FBRewardVideo.Instance.IsReady() && !ApplovinListener.Instance.IsVideoReady()
                                                      && !RewardAdsUnity.Instance.IsReady() &&
                                                      !AdmobManager.Instance.VideoIsReady())
                {
                    return false;
                }
                break;
            case AdsType.AppLovin_FAN_Unity_Admob:
                if (!ApplovinListener.Instance.IsVideoReady() && !FBRewardVideo.Instance.IsReady()
                                                              && !RewardAdsUnity.Instance.IsReady() &&
                                                              !AdmobManager.Instance.VideoIsReady())
                {
                    return false;
                }
                break;
            case AdsType.AppLovin_Unity_FAN_Admob:
                if (!ApplovinListener.Instance.IsVideoReady() && !RewardAdsUnity.Instance.IsReady() &&
                    !FBRewardVideo.Instance.IsReady() &&
                    !AdmobManager.Instance.VideoIsReady())
                {
                    return false;
                }
                break;
            case AdsType.Unity_FAN_Admob:
                if (!RewardAdsUnity.Instance.IsReady() && !FBRewardVideo.Instance.IsReady() &&
                    !AdmobManager.Instance.VideoIsReady())
                {
                    return false;
                }
                break;
            case AdsType.FAN_Unity_Admob:
                if (!FBRewardVideo.Instance.IsReady()
                    && !RewardAdsUnity.Instance.IsReady() &&
                    !AdmobManager.Instance.VideoIsReady())
                {
                    return false;
                }
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        // Reached only when the chosen mode's check found at least one ready network.
        return true;
    }

    /// <summary>
    /// Same structure as IsRewardVideoReady, for interstitials. InterstitialAdsUnity.IsReady and
    /// ApplovinListener.IsInterstitialReady each start a new request when they answer false, so
    /// this check has the same reload side effect. It does not consult the remove-ads flag.
    /// </summary>
    public bool IsInterstitialReady()
    {
        switch (AdsType)
        {
            case AdsType.OnlyFAN:
                if (!FBInterstitial.Instance.IsReady())
                {
                    return false;
                }
                break;
            case AdsType.OnlyUnity:
                if (!InterstitialAdsUnity.Instance.IsReady())
                {
                    return false;
                }
                break;
            case AdsType.OnlyApplovin:
                if (!ApplovinListener.Instance.IsInterstitialReady())
                {
                    return false;
                }
                break;
            case AdsType.OnlyAdmob:
                if (!AdmobManager.Instance.InterstitialIsReady())
                {
                    return false;
                }
                break;
            case AdsType.Unity_FAN_AppLovin_Admob:
                // True if any of the four answers ready. The order of the checks only decides
                // which networks get queried, and so reloaded, before the first ready one.
                if (!InterstitialAdsUnity.Instance.IsReady() && !FBInterstitial.Instance.IsReady()
                                                             && !ApplovinListener.Instance.IsInterstitialReady() &&
                                                             !AdmobManager.Instance.InterstitialIsReady())
                {
                    return false;
                }
                break;
            case AdsType.Unity_AppLovin_FAN_Admob:
                if (!InterstitialAdsUnity.Instance.IsReady() && !ApplovinListener.Instance.IsInterstitialReady()
                                                             && !FBInterstitial.Instance.IsReady() &&
                                                             !AdmobManager.Instance.InterstitialIsReady())
                {
                    return false;
                }
                break;
            case AdsType.FAN_Unity_AppLovin_Admob:
                if (!FBInterstitial.Instance.IsReady() && !InterstitialAdsUnity.Instance.IsReady()
                                                       && !ApplovinListener.Instance.IsInterstitialReady() &&
                                                       !AdmobManager.Instance.InterstitialIsReady())
                {
                    return false;
                }
                break;
            case AdsType.FAN_AppLovin_Unity_Admob:
                if (!FBInterstitial.Instance.IsReady() && !ApplovinListener.Instance.IsInterstitialReady()
                                                       && !InterstitialAdsUnity.Instance.IsReady() &&
                                                       !AdmobManager.Instance.InterstitialIsReady())
                {
                    return false;
                }
                break;
            case AdsType.AppLovin_FAN_Unity_Admob:
                if (!ApplovinListener.Instance.IsInterstitialReady() && !FBInterstitial.Instance.IsReady()
                                                                     && !InterstitialAdsUnity.Instance.IsReady() &&
                                                                     !AdmobManager.Instance.InterstitialIsReady())
                {
                    return false;
                }
                break;
            case AdsType.AppLovin_Unity_FAN_Admob:
                if (!ApplovinListener.Instance.IsInterstitialReady() && !InterstitialAdsUnity.Instance.IsReady() &&
                    !FBInterstitial.Instance.IsReady() &&
                    !AdmobManager.Instance.InterstitialIsReady())
                {
                    return false;
                }
                break;
            case AdsType.Unity_FAN_Admob:
                if (!InterstitialAdsUnity.Instance.IsReady() && !FBInterstitial.Instance.IsReady() &&
                    !AdmobManager.Instance.InterstitialIsReady())
                {
                    return false;
                }
                break;
            case AdsType.FAN_Unity_Admob:
                if (!FBInterstitial.Instance.IsReady()
                    && !InterstitialAdsUnity.Instance.IsReady() &&
                    !AdmobManager.Instance.InterstitialIsReady())
                {
                    return false;
                }
                break;
            default:
                // Unlisted modes throw here too, like the show methods.
                throw new ArgumentOutOfRangeException();
        }

        // A ready network was found for the current mode.
        return true;
    }
}
