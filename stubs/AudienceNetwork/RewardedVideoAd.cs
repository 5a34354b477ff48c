// Stand-in for Facebook Audience Network's RewardedVideoAd (the FAN SDK is not on this machine).
// Serves test ads only: a test placement id carries a test ad type prefix ("TYPE#PLACEMENT_ID");
// LoadAd of such a placement loads at once and calls RewardedVideoAdDidLoad. Any other placement gets
// RewardedVideoAdDidFailWithError("no fill") and never loads. Show of a loaded ad runs
// RewardedVideoAdWillLogImpression, RewardedVideoAdDidSucceed, then RewardedVideoAdDidClose at once.
// No static state.
using System;
using UnityEngine;

namespace AudienceNetwork
{
    public class RewardedVideoAd
    {
        private readonly string _placementId;
        private bool _loaded;
        private bool _disposed;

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
        public RewardedVideoAd(string placementId, RewardData rewardData)
        {
            _placementId = placementId;
        }

        /// <summary>
        /// Ties the ad to the object that owns it. The callbacks run directly here, so nothing
        /// else is needed.
        /// </summary>
        public void Register(GameObject gameObject)
        {
        }

        public void LoadAd()
        {
            if (_disposed)
            {
                return;
            }

            if (_placementId != null && _placementId.IndexOf('#') > 0)
            {
                _loaded = true;
                RewardedVideoAdDidLoad?.Invoke();
            }
            else
            {
                RewardedVideoAdDidFailWithError?.Invoke("no fill");
            }
        }

        /// <summary>
        /// The callbacks are taken before any of them runs, so a handler that loads a new ad or
        /// disposes this one does not cut the sequence short.
        /// </summary>
        public bool Show()
        {
            if (!_loaded || _disposed)
            {
                return false;
            }

            _loaded = false;
            var impression = RewardedVideoAdWillLogImpression;
            var succeed = RewardedVideoAdDidSucceed;
            var close = RewardedVideoAdDidClose;
            impression?.Invoke();
            succeed?.Invoke();
            close?.Invoke();
            return true;
        }

        public void Dispose()
        {
            _disposed = true;
            _loaded = false;
        }
    }
}
