// Stand-in for the Google Mobile Ads (AdMob) Unity plugin's InterstitialAd (the AdMob SDK is not on
// this machine). Serves test ads only: LoadAd with a test request (AdRequest.Builder().AddTestDevice)
// loads at once; any other request leaves the ad not loaded. Show of a loaded ad raises OnAdOpening,
// then OnAdClosed at once; the ad is then used up. No static state.
using System;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        private readonly string _adUnitId;
        private bool _loaded;
        private bool _destroyed;

        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId)
        {
            _adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            if (_destroyed)
            {
                return;
            }

            _loaded = !string.IsNullOrEmpty(_adUnitId) && request != null && request.IsTestRequest;
        }

        public bool IsLoaded()
        {
            return _loaded && !_destroyed;
        }

        public void Show()
        {
            if (!IsLoaded())
            {
                return;
            }

            _loaded = false;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            _destroyed = true;
            _loaded = false;
        }
    }
}
