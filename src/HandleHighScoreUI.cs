/*
 * Saves the last score as the high score when PlayerPrefsManager reports it as a new high score.
 */
using UnityEngine;
public class HandleHighScoreUI : MonoBehaviour
{
    private void Start()
    {
    }

    public void HandleUI()
    {
        if (PlayerPrefsManager.Instance.IsNewHighScore)
        {
            PlayerPrefsManager.Instance.SetHighScore(PlayerPrefsManager.Instance.LastScore);
        }
    }
}
