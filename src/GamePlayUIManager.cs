/*
 * Keeps the in-game text counters in step with values read from GamePlayManager,
 * PlayerPrefsManager and StageManager, and hands end-of-game screens to a ShowGameOver component
 * on the same object. Start fills every counter once, and other code calls the public Update
 * methods when a value changes. The scene type decides whether the best score (endless) or the
 * treasure and target score (stories) are shown. GameOver can show an extra label and lengthen the
 * delay when MovedOutside has been set.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GamePlayUIManager : MonoBehaviour
{
    [SerializeField]
    private Text _scoreText;

    [SerializeField]
    private Text _bestText;

    [SerializeField]
    private Text _targetScore;

    [SerializeField]
    private Text _treasure;

    [SerializeField]
    private Text _starText;

    [SerializeField]
    private Text _skullText;

    [SerializeField]
    private Transform MovedOutsideLabel;
    public Point3DManager Point3D;

    [HideInInspector]
    public bool MovedOutside;

    private ShowGameOver _showGameOver;

    private static GamePlayUIManager _instance;
    /// <summary>
    /// Finds the scene's GamePlayUIManager on first access and caches it, so later reads skip the
    /// search.
    /// </summary>
    public static GamePlayUIManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GamePlayUIManager>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// ShowGameOver is cached here because GameSuccess and GameOver both rely on it; without that
    /// component on this object, those calls throw.
    /// </summary>
    private void Awake()
    {
        _showGameOver = GetComponent<ShowGameOver>();
    }

    private void Start()
    {
        UpdateScoreText();
        UpdateStarText();
        UpdateSkullText();
        if (GamePlayManager.Instance.TypeOfScene == SceneType.StoriesMode)
        {
            UpdateTreasure();
        }

        if(GamePlayManager.Instance.TypeOfScene == SceneType.EndlessMode)
        {
            UpdateBestScore();
        }
        if (GamePlayManager.Instance.TypeOfScene == SceneType.StoriesMode)
        {
            UpdateTargetScore();
        }
        // Hidden at start so that only GameOver can reveal it.
        MovedOutsideLabel.gameObject.SetActive(false);
    }

    #region UpdateText
    private void UpdateBestScore()
    {
        _bestText.text = PlayerPrefsManager.Instance.HighScore.ToString();
    }

    private void UpdateTargetScore()
    {
        int i = StageManager.Instance.StageIndex;
        foreach(Mission mission in StageManager.Instance.StageRequirements[i].Missions)
        {
            // If several missions are Score, the last one wins. With none, the text keeps
            // its scene value.
            if(mission.Act == Act.Score)
            {
                _targetScore.text = mission.Amount.ToString();
            }
        }
    }

    public void UpdateTreasure()
    {
        _treasure.text = GamePlayManager.Instance.Treasure.ToString();
    }

    public void UpdateScoreText()
    {
        _scoreText.text = GamePlayManager.Instance.Score.ToString();
    }

    public void UpdateStarText()
    {
        _starText.text = GamePlayManager.Instance.Star.ToString();
    }

    public void UpdateSkullText()
    {
        _skullText.text = GamePlayManager.Instance.Skull.ToString();
    }
    #endregion

    public void GameSuccess()
    {
        _showGameOver.ShowGameSuccess(3f);
    }

    public void GameOver(float delay)
    {
        if (MovedOutside)
        {
            MovedOutsideLabel.gameObject.SetActive(true);
            // Gives the label time to be read; a delay of 2 seconds becomes 2.5.
            delay *= 1.25f;
        }

        // A won game skips the game-over group, though the label above may still appear.
        if(!GamePlayManager.Instance.Success)
            _showGameOver.ShowGameOverGroup(delay);
    }

    private IEnumerator FadeInScoreCrt()
    {
        float t = _scoreText.color.a;
        // Alpha rises by half the frame time each frame, so going from 0 past 0.7 takes about 1.4
        // seconds, while the scale grows by 20% per second, compounding each frame.
        while(t <= 0.7f)
        {
            t += Time.deltaTime * 0.5f;
            _scoreText.color = new Color(_scoreText.color.r, _scoreText.color.g, _scoreText.color.b, t);
            _scoreText.transform.localScale += _scoreText.transform.localScale * Time.deltaTime * 0.2f;
            yield return null;
        }
    }
}
