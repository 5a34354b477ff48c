// Stand-in for Facebook Audience Network's RewardedVideoAd (the FAN SDK is not on this machine).
// Test ads only (see AdBase): Show of a loaded ad runs RewardedVideoAdWillLogImpression,
// RewardedVideoAdDidSucceed, then RewardedVideoAdDidClose at once.
using System;

namespace AudienceNetwork
{
    public class RewardedVideoAd : AdBase
    {
        public Action RewardedVideoAdDidLoad;
        public Action<string> RewardedVideoAdDidFailWithError;
        public Action RewardedVideoAdWillLogImpression;
        public Action RewardedVideoAdDidClick;
        public Action RewardedVideoAdDidClose;
        public Action RewardedVideoAdDidSucceed;
        public Action RewardedVideoAdDidFail;
        public Action rewardedVideoAdActivityDestroyed;

        /// <summary>
        /// The reward data only matters for server-side reward checks, which test ads skip.
        /// </summary>
        public RewardedVideoAd(string placementId, RewardData rewardData) : base(placementId)
        {
        }

        public void LoadAd()
        {
            Load(RewardedVideoAdDidLoad, RewardedVideoAdDidFailWithError);
        }

        public bool Show()
        {
            return Show(RewardedVideoAdWillLogImpression, RewardedVideoAdDidSucceed, RewardedVideoAdDidClose);
        }
    }
}
