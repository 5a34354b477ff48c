using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScreenTransition : MonoBehaviour
{
    // Singleton Instance
    private static ScreenTransition _instance;
    public static ScreenTransition Instance
    {
        get
        {
            // Unity's == null is also true for a destroyed instance, so the lookup reruns after a
            // scene change. Instance is null if no ScreenTransition is in the scene.
            if (_instance == null)
            {
                _instance = FindObjectOfType<ScreenTransition>();
            }
            return _instance;
        }
    }
    
    private Animator _animator;
    private readonly float time = 0.1f;
    private readonly int _animateOut = Animator.StringToHash("animateOut");

    private void Start()
    {
        // The coroutines below use _animator, so they must not start before Start runs.
        _animator = transform.GetComponent<Animator>();
    }

    public void LoadSceneByIndex(int index)
    {
        // reset score
        PlayerPrefsManager.Instance.SetLastScore(0);
        // restart star
        PlayerPrefsManager.Instance.SetLastStarInScene(0);
        // reset skull
        PlayerPrefsManager.Instance.SetLastSkull(0);
        // reset death count
        PlayerPrefsManager.Instance.ResetDeathCount();
        // reset revive count
        PlayerPrefsManager.Instance.ResetContinueCount();

        // Mission counters are cleared only when a GamePlayManager exists and the current scene is
        // a story scene; otherwise they carry over to the next scene.
        if (GamePlayManager.Instance != null)
        {
            if (GamePlayManager.Instance.TypeOfScene == SceneType.StoriesMode)
            {
                /* RESET MISSION */
                
                // reset stretching get star
                PlayerPrefsManager.Instance.SetStretchingGetStar(0);
                // reset restrict get star
                PlayerPrefsManager.Instance.SetRestrictGetStar(0);
                // reset slow get star
                PlayerPrefsManager.Instance.SetSlowGetStar(0);
                // reset power get star
                PlayerPrefsManager.Instance.SetPowerGetStar(0);
                // reset stretch get dot
                PlayerPrefsManager.Instance.SetStretchGetDot(0);
                // reset restrict get dot
                PlayerPrefsManager.Instance.SetRestrictGetDot(0);
                // reset power get dot
                PlayerPrefsManager.Instance.SetPowerGetDot(0);
                // reset ice cube
                PlayerPrefsManager.Instance.SetIceCube(0);
                // reset wooden box
                PlayerPrefsManager.Instance.SetWoodenBox(0);
                // reset find skull
                PlayerPrefsManager.Instance.SetFindSkullFromBox(0);
                // reset power collect
                PlayerPrefsManager.Instance.SetPowerCollectWooden(0);
                // reset restrict collect
                PlayerPrefsManager.Instance.SetRestrictCollectWooden(0);
                // reset stretch find treasure
                PlayerPrefsManager.Instance.SetStretchBreakBoxFindTreasure(0);
            }
        }
        
        // reset time
        Time.timeScale = 1;
        
        // Build index 0 is the main menu, and only loading it zeroes MenuChangeScene.
        if (index == 0)
        {
            AudioManager.Instance.MenuChangeScene = 0;
        }
        SceneManager.LoadScene(index);
    }

    IEnumerator LoadSceneAfterTransition(int scene)
    {
        _animator.SetBool(_animateOut, true);
        // This uses scaled time: 0.1 s at timeScale 1, and it does not elapse while timeScale is
        // 0.
        yield return new WaitForSeconds(time);
        SceneManager.LoadScene(scene);
    }

    IEnumerator LoadSceneAfterTransition(string scene)
    {
        // This is the same parameter as the cached _animateOut hash.
        _animator.SetBool("animateOut", true);
        yield return new WaitForSeconds(time);
        SceneManager.LoadScene(scene);
    }
}
