/*
 * Exposes a scene-wide QuickAds object, found lazily on first access and cached in a static field
 * for later calls.
 */
using System;
using UnityEngine;
using UnityEngine.Monetization;



namespace Prinetor.Scripts.Manager.AdsManager
{
    public class QuickAds : MonoBehaviour
    {
        private static QuickAds _adsManager;

        public static QuickAds Instance
        {
            get
            {
                // Searches the scene only while the cache is empty, so a destroyed instance is
                // looked up again.
                if (_adsManager == null) _adsManager = FindObjectOfType<QuickAds>();

                if (_adsManager == null) Debug.LogError("Adsmanager Not found in scene");

                return _adsManager;
            }
        }

        // Use this for initialization
        void Start()
        {
        }

        public bool IsInterstitialReady()
        {
            // Reports true unconditionally.
            return true;
        }

        public void ShowInterstitial(Action callback)
        {
        }
    }
}
