/*
 * At Start, records which scene opened using the analytics manager's build-index mapping, and
 * skips this when no manager is found.
 */
using UnityEngine;

public class TrackSceneOpen : MonoBehaviour
{
    private void Start()
    {
        if (AppsFlyerManager.Instance != null)
        {
            AppsFlyerManager.Instance.LogWhatSceneOpen();
        }
    }

    private void Update()
    {
    }
}
