/*
 * Turns the vibration setting in PlayerPrefsManager on and off and shows the matching enabled or
 * disabled icon. Start shows the stored state, and ToggleVibration flips and saves the setting,
 * then swaps the icons.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class VibrationUI : MonoBehaviour
{
    [SerializeField] private Transform EnabledIcon;
    [SerializeField] private Transform DisabledIcon;

    // Start is called before the first frame update
    void Start()
    {
        UpdateIcons(PlayerPrefsManager.Instance.VibrationEnabled);
    }

    private void UpdateIcons(bool enableStatus)
    {
        EnabledIcon.gameObject.SetActive(enableStatus);
        DisabledIcon.gameObject.SetActive(!enableStatus);
    }

    public void ToggleVibration()
    {
        // The check runs before the flip, so turning vibration off gives a buzz while turning it
        // on does not.
        if (PlayerPrefsManager.Instance != null && PlayerPrefsManager.Instance.VibrationEnabled)
        {
            DeviceVibration.Vibrate(100);
        }
        bool newVibrationStatus = !PlayerPrefsManager.Instance.VibrationEnabled;
        PlayerPrefsManager.Instance.SetVibrationStatus(newVibrationStatus);
        UpdateIcons(newVibrationStatus);
    }
}
