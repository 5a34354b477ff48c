/*
 * Turns the audio setting held by PlayerPrefsManager on and off and keeps two icons in step with
 * it. Start shows the stored state. ToggleAudio flips the setting, saves it, swaps the icons and
 * then has AudioManager switch its background handling based on the active scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AudioUI : MonoBehaviour
{
    [SerializeField] private Transform EnabledIcon;
    [SerializeField] private Transform DisabledIcon;

    // Start is called before the first frame update
    void Start()
    {
        UpdateIcons(PlayerPrefsManager.Instance.AudioEnabled);
    }

    private void UpdateIcons(bool enableStatus)
    {
        EnabledIcon.gameObject.SetActive(enableStatus);
        DisabledIcon.gameObject.SetActive(!enableStatus);
    }

    public void ToggleAudio()
    {
        // This buzz depends on the vibration setting alone, not on whether audio is being turned
        // on or off.
        if (PlayerPrefsManager.Instance != null && PlayerPrefsManager.Instance.VibrationEnabled)
        {
            DeviceVibration.Vibrate(100);
        }
        bool newAudioStatus = !PlayerPrefsManager.Instance.AudioEnabled;
        PlayerPrefsManager.Instance.SetAudioStatus(newAudioStatus);
        UpdateIcons(newAudioStatus);

        if (AudioManager.Instance != null)
        {
            // Scenes with build index 1 or 2 get gameplay background handling. Every other scene
            // gets menu handling.
            if (SceneManager.GetActiveScene().buildIndex == 1 || SceneManager.GetActiveScene().buildIndex == 2)
            {
                AudioManager.Instance.HandleBackgroundGameplay();
            }
            else
            {
                AudioManager.Instance.HandleBackgroundMenu();
            }
        }
    }
}
