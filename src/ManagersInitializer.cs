/*
 * Keeps one manager object alive across scene loads and destroys any later copy; on start it
 * clears the death count, targets 60 fps and lowers background loading priority.
 */
using UnityEngine;

public class ManagersInitializer : MonoBehaviour
{
    private static ManagersInitializer _instance;
    private void OnEnable()
    {
        DontDestroyOnLoad(transform);
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        PlayerPrefsManager.Instance.ResetDeathCount();
        Application.targetFrameRate = 60;
        Application.backgroundLoadingPriority = ThreadPriority.Low;
    }

    private void Update()
    {
    }
}
