// Stand-in for what Facebook Audience Network's ad objects share (the FAN SDK is not on this machine).
// Serves test ads only: a test placement id carries a test ad type prefix ("TYPE#PLACEMENT_ID"); a load
// of such a placement succeeds at once, any other gets "no fill" and never loads. No static state.
using System;
using UnityEngine;

namespace AudienceNetwork
{
    public abstract class AdBase
    {
        private readonly string _placementId;
        private bool _loaded;
        private bool _disposed;

        protected AdBase(string placementId)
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

        protected void Load(Action didLoad, Action<string> didFail)
        {
            if (_disposed)
            {
                return;
            }

            if (_placementId != null && _placementId.IndexOf('#') > 0)
            {
                _loaded = true;
                didLoad?.Invoke();
            }
            else
            {
                didFail?.Invoke("no fill");
            }
        }

        /// <summary>
        /// Runs the show callbacks, taken before any of them runs, so that a handler that loads a
        /// new ad or disposes this one does not cut the sequence short.
        /// </summary>
        protected bool Show(params Action[] callbacks)
        {
            if (!_loaded || _disposed)
            {
                return false;
            }

            _loaded = false;
            foreach (Action callback in callbacks)
            {
                callback?.Invoke();
            }
            return true;
        }

        public void Dispose()
        {
            _disposed = true;
            _loaded = false;
        }
    }
}
