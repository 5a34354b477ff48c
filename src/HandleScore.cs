/*
 * Shows the last score. After 0.3 seconds it lets HandleHighScoreUI on the same object save that
 * score if it is a new high score.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(HandleHighScoreUI))]
public class HandleScore : MonoBehaviour
{
    private HandleHighScoreUI HighScoreUI;

    [SerializeField]
    private Text scoreText;

    public void UpdateScore()
    {
        HighScoreUI = GetComponent<HandleHighScoreUI>();
        StartCoroutine(DisplayScoreCoroutine());
    }

    private IEnumerator DisplayScoreCoroutine()
    {
        int LastScore = PlayerPrefsManager.Instance.LastScore;
        // A negative score shows nothing and skips the high-score check.
        if (LastScore >= 0)
        {
            scoreText.text = LastScore.ToString();
            yield return new WaitForSeconds(0.3f);
            HighScoreUI.HandleUI();
        }
    }
}
