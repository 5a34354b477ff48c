/*
 * Drives the endless-mode mission UI: a list panel of easy, medium and hard mission elements, and
 * a detail panel that shows one mission's sub-tasks with ticks and offers Play or Claim. Opening
 * the list pauses the game by setting Time.timeScale to 0, and Play or the back button set it to 1
 * again. Each panel is shown or hidden by setting its CanvasGroup's alpha, interactable and
 * blocksRaycasts together. Claiming resets stored purchase flags, adds stars, records the award
 * and disables that element's button. It then refreshes the star text, the announcement badge and
 * the per-difficulty completed counts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MissionController : MonoBehaviour
{

    [Space]
    [SerializeField] private CanvasGroup _missionCanvasGroup;
    [SerializeField] private Button _missionButton;
    [SerializeField] private Button _missionBackEndlessMode;

    [SerializeField] private CanvasGroup _missionDetailCg;
    [SerializeField] private Text _starData;

    [SerializeField] private Button _playButton;
    [SerializeField] private Button _claimButton;
    [SerializeField] private Button _backToMissionButton;
    [SerializeField] private Button _backToMissionButtonFull;

    [SerializeField] private Text _missionAnnounce;
    [SerializeField] private Animator _missionAnnounceAnim;

    /// <summary>
    /// Claim reads these two values: MissionTypee picks the group (0 easy, 1 medium, 2 hard) and
    /// MissionNumber indexes into it. This class never assigns them.
    /// </summary>
    [HideInInspector] public int MissionTypee;
    [HideInInspector] public int MissionNumber;
    /// <summary>
    /// Parallel slots for a mission's sub-tasks. ShowDetail indexes Sticks and MissionShow indexes
    /// MissionImages up to the sub-task count, so that count must not exceed these arrays' lengths.
    /// </summary>
    public GameObject[] MissionImages = new GameObject[3];
    public GameObject[] Sticks = new GameObject[3];
    public Text[] MissionTexts = new Text[3];

    //Mission status
    public Text EasyStatus;
    public Text MediumStatus;
    public Text HardStatus;

    /// <summary>
    /// Hashed once so each SetTrigger call avoids a string lookup.
    /// </summary>
    readonly int _playHash = Animator.StringToHash("play");

    [Space]
    [SerializeField] private List<EndlessMissionElement> _easyGroup;
    [SerializeField] private List<EndlessMissionElement> _mediumGroup;
    [SerializeField] private List<EndlessMissionElement> _hardGroup;

    /// <summary>
    /// Easy, medium and hard elements joined in that order. It stays null until Start runs, and
    /// only CheckStatusComplete reads it.
    /// </summary>
    private List<EndlessMissionElement> _endlessMissionList;

    private static MissionController _instance;
    /// <summary>
    /// On first access, finds the scene's MissionController and caches it. If none exists, it
    /// returns null.
    /// </summary>
    public static MissionController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<MissionController>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Both back buttons share one handler, so they behave the same.
    /// </summary>
    void Awake()
    {
        _playButton.onClick.AddListener(Play);
        _claimButton.onClick.AddListener(Claim);
        _backToMissionButton.onClick.AddListener(BackToMission);
        _backToMissionButtonFull.onClick.AddListener(BackToMission);
    }

    void Start()
    {
        _missionDetailCg.alpha = 0f;
        _missionDetailCg.interactable = false;
        _missionDetailCg.blocksRaycasts = false;

        _endlessMissionList = new List<EndlessMissionElement>();

        foreach (EndlessMissionElement element in _easyGroup)
        {
            _endlessMissionList.Add(element);
        }

        foreach (EndlessMissionElement element in _mediumGroup)
        {
            _endlessMissionList.Add(element);
        }

        foreach (EndlessMissionElement element in _hardGroup)
        {
            _endlessMissionList.Add(element);
        }

        DeactiveStick();
        HideMissionGroup();
        _missionButton.onClick.AddListener(ButtonMissionPress);
        _missionBackEndlessMode.onClick.AddListener(ButtonBackEndlessMode);
        // Defaults to showing all three image slots until ShowDetail sets the real sub-task count.
        MissionShow(3);

        ChangeStarDataText();
        ChangeMissionAnnounceNumber();
        // Runs after a 0.1 s delay rather than at once. Invoke looks the method up by its name
        // string, so renaming ChangeMissionCompletedValue would silently stop this call.
        Invoke("ChangeMissionCompletedValue", 0.1f);
    }

    void Update()
    {
        
    }

    /// <summary>
    /// Disables only the Button component, so the list can no longer be opened but the button stays
    /// visible.
    /// </summary>
    public void HideButtonMissionWhenOver()
    {
        _missionButton.enabled = false;
    }

    /// <summary>
    /// The completed flag decides whether Play or Claim is shown. The list panel stays visible
    /// underneath but stops taking input. Example: two sub-tasks with only the first complete gives
    /// two image slots, stick 0 on and stick 1 off. Sticks beyond the count keep their earlier
    /// state.
    /// </summary>
    public void ShowDetail(int type, int index, bool completed)
    {
        if (!completed)
        {
            _playButton.gameObject.SetActive(true);
            _claimButton.gameObject.SetActive(false);
        }
        else
        {
            _playButton.gameObject.SetActive(false);
            _claimButton.gameObject.SetActive(true);
        }

        _missionDetailCg.alpha = 1f;
        _missionDetailCg.interactable = true;
        _missionDetailCg.blocksRaycasts = true;
        _missionCanvasGroup.interactable = false;
        _missionCanvasGroup.blocksRaycasts = false;

        int diffCount = EndlessMissionManager.Instance.TotalMissions[type].TypeMissions[index].Missions.Count;
        MissionShow(diffCount);

        for (int i = 0; i < diffCount; i++)
        {
            Sticks[i].SetActive(EndlessMissionManager.Instance.TotalMissions[type].TypeMissions[index].Missions[i].Complete);
        }

        // Fills MissionTexts with the selected mission's sub-task descriptions.
        EndlessMissionUtils.EndlessMissionDetail(type, index, MissionTexts);
    }

    /// <summary>
    /// Closes both panels and resumes time. This is the only exit from the detail panel that
    /// unpauses.
    /// </summary>
    private void Play()
    {
        _missionDetailCg.alpha = 0f;
        _missionDetailCg.interactable = false;
        _missionDetailCg.blocksRaycasts = false;

        HideMissionGroup();

        Time.timeScale = 1f;
    }

    private void Claim()
    {
        PlayerPrefsManager.Instance.ResetBuyPower();
        PlayerPrefsManager.Instance.ResetBuySlow();
        PlayerPrefsManager.Instance.ResetBuyStretch();
        PlayerPrefsManager.Instance.ResetBuyRestrict();

        _missionDetailCg.alpha = 0f;
        _missionDetailCg.interactable = false;
        _missionDetailCg.blocksRaycasts = false;

        // The star reward grows with difficulty: easy adds 1, medium 2 and hard 3.
        PlayerPrefsManager.Instance.AddAmountStarToData(MissionTypee + 1);
        ChangeStarDataText();

        PlayerPrefsManager.Instance.SetAwardMission(MissionTypee, MissionNumber);
        // A MissionTypee outside 0–2 skips the button update. The award and stars above are still
        // stored.
        if (MissionTypee == 0)
        {
            _easyGroup[MissionNumber].GetComponent<Button>().interactable = false;
            _easyGroup[MissionNumber].Status = MissionStatus.Awarded;
        }
        else if (MissionTypee == 1)
        {
            _mediumGroup[MissionNumber].GetComponent<Button>().interactable = false;
            _mediumGroup[MissionNumber].Status = MissionStatus.Awarded;
        }
        else if (MissionTypee == 2)
        {
            _hardGroup[MissionNumber].GetComponent<Button>().interactable = false;
            _hardGroup[MissionNumber].Status = MissionStatus.Awarded;
        }

        AppsFlyerManager.Instance.LogClaimEndlessMode(MissionTypee, MissionNumber);
        // Lowers the pending-claim count by one, then redraws the badge so it hides at zero.
        PlayerPrefsManager.Instance.SubtractAnnounceMission(1);
        ChangeMissionAnnounceNumber();

        ChangeMissionCompletedValue();

        // Returns to the list rather than the game, so Time.timeScale stays 0.
        _missionCanvasGroup.alpha = 1f;
        _missionCanvasGroup.interactable = true;
        _missionCanvasGroup.blocksRaycasts = true;
    }

    /// <summary>
    /// Restores input only: the list's alpha was left at 1 by ShowDetail, so the list is already
    /// visible.
    /// </summary>
    private void BackToMission()
    {
        _missionDetailCg.alpha = 0f;
        _missionDetailCg.interactable = false;
        _missionDetailCg.blocksRaycasts = false;

        _missionCanvasGroup.interactable = true;
        _missionCanvasGroup.blocksRaycasts = true;
    }

    /// <summary>
    /// Hides every slot, then shows the first number slots. For example, 2 shows slots 0 and 1. A
    /// number larger than MissionImages.Length throws.
    /// </summary>
    private void MissionShow(int number)
    {
        foreach (GameObject image in MissionImages)
        {
            image.gameObject.SetActive(false);
        }

        for (int i = 0; i < number; i++)
        {
            MissionImages[i].SetActive(true);
        }
    }

    private void DeactiveStick()
    {
        foreach (GameObject stick in Sticks)
        {
            stick.SetActive(false);
        }
    }

    /// <summary>
    /// Pausing with timeScale 0 freezes time-scaled gameplay while the list is open.
    /// </summary>
    private void ButtonMissionPress()
    {
        AppsFlyerManager.Instance.LogButtonMissionEndlessPress();
        Time.timeScale = 0f;
        _missionCanvasGroup.alpha = 1f;
        _missionCanvasGroup.interactable = true;
        _missionCanvasGroup.blocksRaycasts = true;
    }

    private void ButtonBackEndlessMode()
    {
        HideMissionGroup();
        Time.timeScale = 1f;
    }

    private void HideMissionGroup()
    {
        _missionCanvasGroup.alpha = 0f;
        _missionCanvasGroup.interactable = false;
        _missionCanvasGroup.blocksRaycasts = false;
    }

    private void ChangeStarDataText()
    {
        _starData.text = PlayerPrefsManager.Instance.GetStarData.ToString();
    }

    /// <summary>
    /// Shows and animates the badge only when the pending count is positive. Otherwise the badge
    /// object is deactivated.
    /// </summary>
    public void ChangeMissionAnnounceNumber()
    {
        if(PlayerPrefsManager.Instance.GetAnnounceMission > 0)
        {
            _missionAnnounceAnim.gameObject.SetActive(true);
            _missionAnnounceAnim.SetTrigger(_playHash);
            _missionAnnounce.text = PlayerPrefsManager.Instance.GetAnnounceMission.ToString();
        }
        else
        {
            _missionAnnounceAnim.gameObject.SetActive(false);
        }
    }

    private int _easyCompleted;
    private int _mediumCompleted;
    private int _hardCompleted;
    /// <summary>
    /// Counts Awarded elements per group, resetting the totals first so repeated calls don't
    /// accumulate. Example: five easy elements with two Awarded gives "2/5".
    /// </summary>
    private void ChangeMissionCompletedValue()
    {
        _easyCompleted = 0;
        _mediumCompleted = 0;
        _hardCompleted = 0;

        foreach (EndlessMissionElement element in _easyGroup)
        {
            if (element.Status == MissionStatus.Awarded)
            {
                _easyCompleted++;
            }

            if (_easyCompleted >= _easyGroup.Count)
            {
                _easyCompleted = _easyGroup.Count;
            }
        }

        foreach (EndlessMissionElement element in _mediumGroup)
        {
            if (element.Status == MissionStatus.Awarded)
            {
                _mediumCompleted++;
            }

            if (_mediumCompleted >= _mediumGroup.Count)
            {
                _mediumCompleted = _mediumGroup.Count;
            }
        }

        foreach (EndlessMissionElement element in _hardGroup)
        {
            if (element.Status == MissionStatus.Awarded)
            {
                _hardCompleted++;
            }

            if (_hardCompleted >= _hardGroup.Count)
            {
                _hardCompleted = _hardGroup.Count;
            }
        }

        EasyStatus.text = _easyCompleted + "/" + _easyGroup.Count;
        MediumStatus.text = _mediumCompleted + "/" + _mediumGroup.Count;
        HardStatus.text = _hardCompleted + "/" + _hardGroup.Count;
    }

    /// <summary>
    /// Asks every element, in easy, medium, hard order, to re-evaluate its own status. This needs
    /// Start to have built the combined list.
    /// </summary>
    public void CheckStatusComplete()
    {
        foreach (EndlessMissionElement element in _endlessMissionList)
        {
            element.CheckStatusComplete();
        }
    }
}
