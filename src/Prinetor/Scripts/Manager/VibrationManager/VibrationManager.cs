/*
 * Lets vibration requests through only when the saved player preference allows it, with a lazily
 * found scene object as the entry point.
 */
using UnityEngine;

namespace Prinetor.Scripts.Manager.VibrationManager
{
    public class VibrationManager : MonoBehaviour
    {
        private static VibrationManager instance;

        public static VibrationManager Instance
        {
            get
            {
                if (instance == null) instance = FindObjectOfType<VibrationManager>();

                if (instance == null) Debug.LogError("VibrationManager not found in Game Hierarchy");

                return instance;
            }
        }

        private bool Enabled
        {
            // Read on every call, so a changed preference applies to the next vibration.
            get { return PlayerPrefsManager.Instance.VibrationEnabled; }
        }

        public void Vibrate(int timeInMillisecond)
        {
            // When disabled, the request is dropped without notice.
            if (Enabled)
                DeviceVibration.Vibrate(timeInMillisecond);
        }
    }
}
