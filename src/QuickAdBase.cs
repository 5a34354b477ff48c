/*
 * Declares IQuickAd, a common surface for one provider's banners, interstitials and rewarded
 * videos. QuickAdBase is a MonoBehaviour that implements every IQuickAd member as a no-op, with
 * each query answering false or null. A subclass therefore overrides only what its provider
 * supports and reports the rest as disabled and not ready.
 */
using System;
using UnityEngine;

public interface IQuickAd
{
    IQuickAd Instance { get; }
    bool IsInterstitialReady { get; }
    bool IsRewardedVideoReady { get; }
    bool IsBannerLoaded { get; }

    bool InterstitialEnabled { get; }
    bool RewardedVideoEnabled { get; }
    bool BannerEnabled { get; }

    void HideBanner();
    void SetAdCloseEventHandler(Action callback);
    void SetRewardedEventHandler(Action callback);
    void ShowBanner();
    void ShowInterstitialAd();
    void ShowRewardedVideo();
}

public abstract class QuickAdBase : MonoBehaviour, IQuickAd
{
    /// <summary>
    /// Not virtual and always returns null, so subclasses cannot override it.
    /// </summary>
    public IQuickAd Instance
    {
        get { return null; }
    }

    public virtual bool IsInterstitialReady
    {
        get { return false; }
    }

    public virtual bool IsRewardedVideoReady
    {
        get { return false; }
    }

    public virtual bool IsBannerLoaded
    {
        get { return false; }
    }

    public virtual bool InterstitialEnabled
    {
        get { return false; }
    }

    public virtual bool RewardedVideoEnabled
    {
        get { return false; }
    }

    public virtual bool BannerEnabled
    {
        get { return false; }
    }

    public virtual void HideBanner()
    {
    }

    /// <summary>
    /// A callback passed here is discarded unless a subclass overrides this method.
    /// </summary>
    public virtual void SetAdCloseEventHandler(Action callback)
    {
    }

    public virtual void SetRewardedEventHandler(Action callback)
    {
    }

    public virtual void ShowBanner()
    {
    }

    public virtual void ShowInterstitialAd()
    {
    }

    public virtual void ShowRewardedVideo()
    {
    }
}
