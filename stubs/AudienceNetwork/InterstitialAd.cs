// Stand-in for Facebook Audience Network's InterstitialAd (the FAN SDK is not on this machine).
// Serves test ads only: a test placement id carries a test ad type prefix ("TYPE#PLACEMENT_ID");
// LoadAd of such a placement loads at once and calls InterstitialAdDidLoad. Any other placement gets
// InterstitialAdDidFailWithError("no fill") and never loads. Show of a loaded ad runs
// InterstitialAdWillLogImpression, then InterstitialAdDidClose at once. No static state.
using System;
using UnityEngine;

namespace AudienceNetwork
{
    public class InterstitialAd
    {
        private readonly string _placementId;
        private bool _loaded;
        private bool _disposed;

        public Action InterstitialAdDidLoad;
        public Action<string> InterstitialAdDidFailWithError;
        public Action InterstitialAdWillLogImpression;
        public Action InterstitialAdDidClick;
        public Action InterstitialAdDidClose;

        public InterstitialAd(string placementId)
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
                InterstitialAdDidLoad?.Invoke();
            }
            else
            {
                InterstitialAdDidFailWithError?.Invoke("no fill");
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
            var impression = InterstitialAdWillLogImpression;
            var close = InterstitialAdDidClose;
            impression?.Invoke();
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
