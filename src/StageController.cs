using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stage map panels: the detail of the chosen stage with its missions and a play button, and the
/// complete, incoming and uncomplete announcements. One panel shows at a time.
/// </summary>
public class StageController : MonoBehaviour
{
    [SerializeField]
    private CanvasGroup _detailGroup;

    [SerializeField]
    private CanvasGroup _completeAnnounceGroup;

    [SerializeField]
    private CanvasGroup _incomingAnnounceGroup;

    [SerializeField]
    private CanvasGroup _uncompleteAnnounceGroup;

    [SerializeField]
    private Text _stageNameText;

    [SerializeField]
    private Text[] _missionTexts = new Text[3];

    [SerializeField]
    private Button _playButton;

    [Tooltip("Buttons that close the open panel")]
    [SerializeField]
    private Button[] _closeButtons;

    private CanvasGroup _shownGroup;

    private static StageController _instance;
    public static StageController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<StageController>();
            }
            return _instance;
        }
    }

    private void Awake()
    {
        _playButton.onClick.AddListener(PlayStage);
        if (_closeButtons != null)
        {
            foreach (Button button in _closeButtons)
            {
                if (button != null)
                {
                    button.onClick.AddListener(HideAllPanels);
                }
            }
        }
    }

    /// <summary>
    /// After "next stage" on the success screen, StageIndex already holds the next stage, so its
    /// detail opens at once. Past the last stage the incoming announcement shows instead.
    /// </summary>
    private void Start()
    {
        HideAllPanels();
        if (StageManager.Instance.NextPressed)
        {
            StageManager.Instance.NextPressed = false;
            if (StageManager.Instance.StageIndex < StageManager.Instance.StageRequirements.Count)
            {
                ShowStageDetail();
            }
            else
            {
                ShowIncomingAnnounce();
            }
        }
    }

    public void ShowStageDetail()
    {
        int stageIndex = StageManager.Instance.StageIndex;
        int missionCount = StageManager.Instance.StageRequirements[stageIndex].Missions.Count;
        _stageNameText.text = "stage " + stageIndex;

        List<Transform> contents = new List<Transform>();
        for (int i = 0; i < _missionTexts.Length; i++)
        {
            _missionTexts[i].gameObject.SetActive(i < missionCount);
            contents.Add(_missionTexts[i].transform);
        }
        MissionUtils.MissionDetail(missionCount, stageIndex, contents);

        ShowPanel(_detailGroup);
    }

    public void ShowCompleteAnnounce()
    {
        ShowPanel(_completeAnnounceGroup);
    }

    public void ShowIncomingAnnounce()
    {
        ShowPanel(_incomingAnnounceGroup);
    }

    public void ShowUncompleteAnnounce()
    {
        ShowPanel(_uncompleteAnnounceGroup);
    }

    /// <summary>
    /// A stage started from the map begins with none of its missions done.
    /// </summary>
    private void PlayStage()
    {
        AudioManager.Instance.PlayButtonClickSound();
        StageManager.Instance.ReplayTheMission();
        ScreenTransition.Instance.LoadSceneByIndex(1);
    }

    private void ShowPanel(CanvasGroup cg)
    {
        HideAllPanels();
        _shownGroup = cg;
        StartCoroutine(ActiveCanvasGroup(cg));
    }

    private void HideAllPanels()
    {
        _shownGroup = null;
        HideCanvasGroup(_detailGroup);
        HideCanvasGroup(_completeAnnounceGroup);
        HideCanvasGroup(_incomingAnnounceGroup);
        HideCanvasGroup(_uncompleteAnnounceGroup);
    }

    private void HideCanvasGroup(CanvasGroup cg)
    {
        cg.alpha = 0;
        cg.interactable = false;
        cg.blocksRaycasts = false;
    }

    /// <summary>
    /// Fades in by 0.12 per frame like the game's other panels, and takes input once fully shown.
    /// Stops if another panel is opened or the panels are closed meanwhile.
    /// </summary>
    private IEnumerator ActiveCanvasGroup(CanvasGroup cg)
    {
        while (cg.alpha < 1 && _shownGroup == cg)
        {
            yield return new WaitForEndOfFrame();
            if (_shownGroup == cg)
            {
                cg.alpha += 0.12f;
            }
        }

        if (_shownGroup == cg)
        {
            cg.interactable = true;
            cg.blocksRaycasts = true;
        }
    }
}
