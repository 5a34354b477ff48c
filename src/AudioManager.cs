/*
 * Plays the game's sound effects and background music from one scene component reached through a
 * lazily found static Instance. Each effect clip gets its own non-looping AudioSource, added in
 * Start, so effects can overlap. Menu and gameplay music share one looping source, built by
 * whichever background handler runs first. Scene loads, received between OnEnable and OnDestroy,
 * choose the music: build indexes 1 and 2 get gameplay music, and other scenes get menu music only
 * on the first load after MenuChangeScene is reset. Every play call checks PlayerPrefsManager's
 * AudioEnabled flag first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AudioManager : MonoBehaviour
{
    private static             AudioManager _instance;
    /// <summary>
    /// Searches with FindObjectOfType only while the cached reference is null. If no manager exists
    /// in the loaded scenes, it logs an error and returns null.
    /// </summary>
    public static              AudioManager   Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType <AudioManager>();
            }

            if (_instance == null)
            {
                Debug.LogError("AudioManager not found in Game Hierarchy");
            }

            return _instance;
        }
    }
    public                     AudioClip          BackgroundMenu;
    public                     AudioClip          BackgroundGameplay;
    public                     AudioClip          CoinPickSound;
    public                     AudioClip          StarPickSound;
    public                     AudioClip          StarSpawnSound;
    public                     AudioClip          SkullPickSound;
    public                     AudioClip          FailedSound;
    public                     AudioClip          ButtonClickSound;
    public                     AudioClip          SwipeSound;
    public                     AudioClip          StoneSound;
    private                    AudioSource        _backgroundMusicSource;
    /// <summary>
    /// Counts non-gameplay scene loads since outside code last set it to 0, and menu music starts
    /// only when the count reaches exactly 1. Example: after a reset to 0, loading scene 3 makes it
    /// 1 and menu music starts; loading scene 0 next makes it 2, and the playing music is left
    /// alone.
    /// </summary>
    [HideInInspector] public   int                MenuChangeScene;
    private                    AudioSource        _coinPickAudioSource;
    private                    AudioSource        _starPickAudioSource;
    private                    AudioSource        _starSpawnAudioSource;
    private                    AudioSource        _skullPickAudioSource;
    private                    AudioSource        _failedSoundAudioSource;
    private                    AudioSource        _buttonClickAudioSource;
    private                    AudioSource        _swipeAudioSource;
    private                    AudioSource        _stoneAudioSource;

    private void OnEnable()
    {
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    /// <summary>
    /// Reads the build index from SceneManager.GetActiveScene rather than from the scene argument.
    /// Gameplay scenes return before the counter changes, so they never advance MenuChangeScene.
    /// </summary>
    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if ( SceneManager.GetActiveScene().buildIndex == 1 ||
             SceneManager.GetActiveScene().buildIndex == 2 )
        {
            this.HandleBackgroundGameplay();
            return;
        }

        MenuChangeScene++;
        if ( MenuChangeScene == 1 ) this.HandleBackgroundMenu();
    }

    /// <summary>
    /// The effect sources exist only once Start has run, so the Play methods below depend on it.
    /// </summary>
    private void Start()
    {
        this.InitializeAudioSources();
    }
    /// <summary>
    /// Each AddComponent call adds a separate AudioSource, so one effect never cuts off another.
    /// playOnAwake is off so nothing sounds on creation, and only the coin source is lowered to 0.8
    /// volume.
    /// </summary>
    private void InitializeAudioSources()
    {
        _coinPickAudioSource        = gameObject.AddComponent<AudioSource>();
        this._coinPickAudioSource.clip           = this.CoinPickSound;
        this._coinPickAudioSource.loop           = false;
        this._coinPickAudioSource.volume         = 0.8f;
        this._coinPickAudioSource.playOnAwake    = false;
        _starPickAudioSource        = gameObject.AddComponent<AudioSource>();
        this._starPickAudioSource.clip           = this.StarPickSound;
        this._starPickAudioSource.loop           = false;
        this._starPickAudioSource.playOnAwake    = false;
        _starSpawnAudioSource       = gameObject.AddComponent<AudioSource>();
        this._starSpawnAudioSource.clip          = this.StarSpawnSound;
        this._starSpawnAudioSource.loop          = false;
        this._starSpawnAudioSource.playOnAwake   = false;
        _skullPickAudioSource       = gameObject.AddComponent<AudioSource>();
        this._skullPickAudioSource.clip          = this.SkullPickSound;
        this._skullPickAudioSource.loop          = false;
        this._skullPickAudioSource.playOnAwake   = false;
        _failedSoundAudioSource     = gameObject.AddComponent<AudioSource>();
        this._failedSoundAudioSource.clip        = this.FailedSound;
        this._failedSoundAudioSource.loop        = false;
        this._failedSoundAudioSource.playOnAwake = false;
        _buttonClickAudioSource     = gameObject.AddComponent<AudioSource>();
        this._buttonClickAudioSource.clip        = this.ButtonClickSound;
        this._buttonClickAudioSource.loop        = false;
        this._buttonClickAudioSource.playOnAwake = false;
        _swipeAudioSource = gameObject.AddComponent<AudioSource>();
        this._swipeAudioSource.clip        = this.SwipeSound;
        this._swipeAudioSource.loop        = false;
        this._swipeAudioSource.playOnAwake = false;
        _stoneAudioSource = gameObject.AddComponent<AudioSource>();
        this._stoneAudioSource.clip        = this.StoneSound;
        this._stoneAudioSource.loop        = false;
        this._stoneAudioSource.playOnAwake = false;
    }
    /// <summary>
    /// Each Play method re-reads AudioEnabled on every call. When audio is disabled the call does
    /// nothing, and a sound already playing is not stopped.
    /// </summary>
    public void PlayCoinPickSound()
    {
        if (PlayerPrefsManager.Instance.AudioEnabled == true) this._coinPickAudioSource.Play();
    }
    public void PlayStarPickSound()
    {
        if (PlayerPrefsManager.Instance.AudioEnabled == true) this._starPickAudioSource.Play();
    }
    public void PlayStarSpawnSound()
    {
        if (PlayerPrefsManager.Instance.AudioEnabled == true) this._starSpawnAudioSource.Play();
    }
    public void PlaySkullPickSound()
    {
        if (PlayerPrefsManager.Instance.AudioEnabled == true) this._skullPickAudioSource.Play();
    }
    public void PlayFailedSound()
    {
        if (PlayerPrefsManager.Instance.AudioEnabled == true) this._failedSoundAudioSource.Play();
    }
    public void PlayButtonClickSound()
    {
        if (PlayerPrefsManager.Instance.AudioEnabled == true) this._buttonClickAudioSource.Play();
    }
    public void PlaySwipeSound()
    {
        if (PlayerPrefsManager.Instance.AudioEnabled == true) this._swipeAudioSource.Play();
    }
    public void PlayStoneSound()
    {
        if (PlayerPrefsManager.Instance.AudioEnabled == true) this._stoneAudioSource.Play();
    }

    /// <summary>
    /// On first use, creates the shared music source, looping at volume 0.5, and then sets the menu
    /// clip. With audio disabled the source is stopped, but the clip stays set.
    /// </summary>
    public void HandleBackgroundMenu()
    {
        if ( _backgroundMusicSource == null )
        {
            this._backgroundMusicSource             = gameObject.AddComponent <AudioSource>();
            this._backgroundMusicSource.loop        = true;
            this._backgroundMusicSource.playOnAwake = false;
            this._backgroundMusicSource.volume      = 0.5f;
        }
       
        _backgroundMusicSource.clip = BackgroundMenu;
      
        if ( PlayerPrefsManager.Instance.AudioEnabled == true )
            this._backgroundMusicSource.Play();
        else this._backgroundMusicSource.Stop();
    }

    /// <summary>
    /// Uses the same lazy creation and settings as HandleBackgroundMenu, so both handlers share one
    /// source; this one sets the gameplay clip.
    /// </summary>
    public void HandleBackgroundGameplay()
    {
        if ( this._backgroundMusicSource == null )
        {
            this._backgroundMusicSource             = gameObject.AddComponent <AudioSource>();
            this._backgroundMusicSource.loop        = true;
            this._backgroundMusicSource.playOnAwake = false;
            this._backgroundMusicSource.volume      = 0.5f;
        }
    
        _backgroundMusicSource.clip = BackgroundGameplay;
      
        if ( PlayerPrefsManager.Instance.AudioEnabled == true )
            this._backgroundMusicSource.Play();
        else this._backgroundMusicSource.Stop();
    }

    /// <summary>
    /// Uses the music source without creating it, so one of the background handlers must have run
    /// first.
    /// </summary>
    public void PauseBackgroundGamePlay()
    {
        if ( PlayerPrefsManager.Instance.AudioEnabled == true ) this._backgroundMusicSource.Pause();
        else                                                    this._backgroundMusicSource.Stop();
    }

    public void PlayBackgroundGamePlay()
    {
        if ( PlayerPrefsManager.Instance.AudioEnabled == true ) this._backgroundMusicSource.Play();
        else                                                    this._backgroundMusicSource.Stop();
    }

    /// <summary>
    /// Removes the handler added in OnEnable, so a destroyed manager gets no more scene-load
    /// callbacks.
    /// </summary>
    private void OnDestroy()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }
}
