// Stand-in for the Google Mobile Ads (AdMob) Unity plugin's RewardBasedVideoAd, one shared object
// for the app (the AdMob SDK is not on this machine). Serves test ads only: LoadAd with a test
// request (AdRequest.Builder().AddTestDevice) loads at once; any other request leaves it not loaded.
// Show of a loaded video raises OnAdOpening, OnAdRewarded, then OnAdClosed at once. Reset() drops
// the shared object and its handlers (the tests call it between tests).
using System;

namespace GoogleMobileAds.Api
{
    public class Reward : EventArgs
    {
        public string Type;
        public double Amount;
    }

    public class RewardBasedVideoAd
    {
        private static RewardBasedVideoAd _instance;
        private bool _loaded;

        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        private RewardBasedVideoAd()
        {
        }

        public static RewardBasedVideoAd Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new RewardBasedVideoAd();
                }

                return _instance;
            }
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            _loaded = !string.IsNullOrEmpty(adUnitId) && request != null && request.IsTestRequest;
        }

        public bool IsLoaded()
        {
            return _loaded;
        }

        public void Show()
        {
            if (!_loaded)
            {
                return;
            }

            _loaded = false;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward { Type = "Reward", Amount = 1 });
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public static void Reset()
        {
            _instance = null;
        }
    }
}
