/*
 * Shows the stored high score, or hides its own object when the high score is zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class HighScoreCount : MonoBehaviour
{
    [SerializeField]
    private Text score;

    public void UpdateHighScore()
    {
        if (PlayerPrefsManager.Instance != null)
        {
            // Nothing in this method reactivates the object, so once it is hidden it stays hidden.
            if (PlayerPrefsManager.Instance.HighScore == 0)
            {
                gameObject.SetActive(false);
            }
            else
            {
                score.text = PlayerPrefsManager.Instance.HighScore.ToString();
            }
        }
    }
}
