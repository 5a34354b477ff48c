/*
 * Handles the end-of-round buttons for returning to the stage screen, replaying, or going home.
 * Each button plays the click sound and then loads a scene. The return paths first reset
 * AudioManager.MenuChangeScene, so menu music starts again on arrival. The replay and home paths
 * bank the round's stars into saved data.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ClaimManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Build index 3 is not a gameplay index for AudioManager, so after the reset to 0 this load
    /// makes the count 1 and menu music restarts.
    /// </summary>
    public void BackToStage()
    {
        AudioManager.Instance.MenuChangeScene = 0;
        
        AudioManager.Instance.PlayButtonClickSound();

        SceneManager.LoadScene(3);
    }

    /// <summary>
    /// Banks the round's stars and zeroes the saved last-round values. In stories mode it also
    /// replays the mission and zeroes the per-mission counters. All of this happens before the
    /// active scene is reloaded by its own build index.
    /// </summary>
    public void Replay()
    {
        PlayerPrefsManager.Instance.AddAmountStarToData(GamePlayManager.Instance.Star);
        PlayerPrefsManager.Instance.SetLastScore(0);
        PlayerPrefsManager.Instance.SetLastStarInScene(0);
        PlayerPrefsManager.Instance.SetLastSkull(0);
        PlayerPrefsManager.Instance.SetLastTreasure(0);

        if (GamePlayManager.Instance != null)
        {
            if (GamePlayManager.Instance.TypeOfScene == SceneType.StoriesMode)
            {
                StageManager.Instance.ReplayTheMission();
                
                PlayerPrefsManager.Instance.SetStretchingGetStar(0);
                PlayerPrefsManager.Instance.SetRestrictGetStar(0);
                PlayerPrefsManager.Instance.SetSlowGetStar(0);
                PlayerPrefsManager.Instance.SetPowerGetStar(0);
                
                PlayerPrefsManager.Instance.SetStretchGetDot(0);
                PlayerPrefsManager.Instance.SetRestrictGetDot(0);
                PlayerPrefsManager.Instance.SetPowerGetDot(0);
                
                PlayerPrefsManager.Instance.SetIceCube(0);
                PlayerPrefsManager.Instance.SetWoodenBox(0);

                PlayerPrefsManager.Instance.SetFindSkullFromBox(0);
                PlayerPrefsManager.Instance.SetPowerCollectWooden(0);
                PlayerPrefsManager.Instance.SetRestrictCollectWooden(0);
                PlayerPrefsManager.Instance.SetStretchBreakBoxFindTreasure(0);
            }
        }
        

        AudioManager.Instance.PlayButtonClickSound();

        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
   

    /// <summary>
    /// Banks the stars and loads build index 0 with the counter reset, so menu music restarts
    /// there.
    /// </summary>
    public void BackToHome()
    {
        AudioManager.Instance.MenuChangeScene = 0;
        
        PlayerPrefsManager.Instance.AddAmountStarToData(GamePlayManager.Instance.Star);

        AudioManager.Instance.PlayButtonClickSound();

        SceneManager.LoadScene(0);
    }
}
