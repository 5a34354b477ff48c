using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class PauseManager : MonoBehaviour
{
    /// <summary>
    /// A Class to handle the pausing functionality of the game.
    /// The player can pause from the pause button on each scene and then resume, restart or go to the main menu.
    /// </summary>


    [SerializeField]private CanvasGroup _pauseCanvasGroup;

    [SerializeField]private Button _pauseButton;

    [SerializeField]private Button _resumeButton;

    [SerializeField]private Button _retryButton;

    [SerializeField]private Button _homeButton;


    private static PauseManager _instance;
    /// <summary>
    /// Lazy lookup; Unity's null check treats a destroyed instance as null, so the search runs
    /// again after a scene load.
    /// </summary>
    public static PauseManager Instance{get{if (_instance == null)_instance = FindObjectOfType<PauseManager>();return _instance;}}

    /// <summary>
    /// Here, we subscribe the pause menu buttons and the pause button functionality on click of pause button on each scene
    /// </summary>  
    private void Awake()
    {
        _resumeButton.onClick.AddListener(Resume);

        _retryButton.onClick.AddListener(Retry);

        _homeButton.onClick.AddListener(Home);

        AddPauseClick();
    }

    private void AddPauseClick()
    {
        _pauseButton.onClick.AddListener(ShowPauseMenu);
    }

    private void Start()
    {
        _pauseButton.gameObject.SetActive(true);

        HideCg();
    }
    private void ShowPauseButton()
    {
        _pauseButton.gameObject.SetActive(true);
    }

    private void PlayButtonClickSound()
    {
        AudioManager.Instance.PlayButtonClickSound();
    }

    private void ShowPauseMenu()
    {
        // Zero stops scaled time, but UI clicks still work because the event system uses unscaled
        // time.
        Time.timeScale = 0;

        PlayButtonClickSound();

        GamePlayManager.Instance.Paused = true;

        _pauseCanvasGroup.alpha = 1;

        _pauseCanvasGroup.interactable = true;

        _pauseCanvasGroup.blocksRaycasts = true;

        AppsFlyerManager.Instance.LogShowPausePopup();
    }

    private void Resume()
    {
        AppsFlyerManager.Instance.LogButtonContinueInPause();

        Time.timeScale = 1;

        PlayButtonClickSound();

        GamePlayManager.Instance.Paused = false;

        HideCg();
    }

    private void HideCg()
    {
        _pauseCanvasGroup.alpha = 0;

        // Alpha 0 only hides the overlay. Clearing interactable and blocksRaycasts stops the
        // invisible panel from catching touches meant for the game.
        _pauseCanvasGroup.interactable = false;

        _pauseCanvasGroup.blocksRaycasts = false;
    }

    public void HideButtonPause()
    {
        _pauseButton.gameObject.SetActive(false);
    }

    private void Retry()
    {
        AppsFlyerManager.Instance.LogButtonReplayInPause();

        PlayButtonClickSound();

        // Reloads the active scene by its build index.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    private void Home()
    {
        AppsFlyerManager.Instance.LogButtonHomeInPause();
        
        PlayButtonClickSound();

        AudioManager.Instance.MenuChangeScene = 0;

        Time.timeScale = 1;

        // Loads whatever scene is at build index 0.
        SceneManager.LoadScene(0);
    }
}
