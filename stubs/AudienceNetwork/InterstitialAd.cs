// Stand-in for Facebook Audience Network's InterstitialAd (the FAN SDK is not on this machine).
// Test ads only (see AdBase): Show of a loaded ad runs InterstitialAdWillLogImpression, then
// InterstitialAdDidClose at once.
using System;

namespace AudienceNetwork
{
    public class InterstitialAd : AdBase
    {
        public Action InterstitialAdDidLoad;
        public Action<string> InterstitialAdDidFailWithError;
        public Action InterstitialAdWillLogImpression;
        public Action InterstitialAdDidClick;
        public Action InterstitialAdDidClose;

        public InterstitialAd(string placementId) : base(placementId)
        {
        }

        public void LoadAd()
        {
            Load(InterstitialAdDidLoad, InterstitialAdDidFailWithError);
        }

        public bool Show()
        {
            return Show(InterstitialAdWillLogImpression, InterstitialAdDidClose);
        }
    }
}
