/*
 * Declares one contract for showing interstitials, rewarded videos and banners, each with an
 * enabled flag, a readiness check and a show call; callers register close and reward callbacks
 * through the two setters.
 */
namespace QuickAds
{

    public interface IQuickAd
    {
        IQuickAd Instance { get; }
        void SetAdCloseEventHandler(System.Action callback);
        void SetRewardedEventHandler(System.Action callback);
        // Interstitial
        bool InterstitialEnabled { get; }
        bool IsInterstitialReady { get; }
        void ShowInterstitialAd();
        // RewardedVideo
        bool RewardedVideoEnabled { get; }
        bool IsRewardedVideoReady { get; }
        void ShowRewardedVideo();
        // Banner
        bool BannerEnabled { get; }
        bool IsBannerLoaded { get; }
        void ShowBanner();
        void HideBanner();
    }
}
