/*
 * Runs the end-of-round UI for story and endless scenes: a game-over panel with a
 * continue-by-video option, a story-mode success panel, a claim popup with x4-stars and
 * random-item video rewards, and a mission detail panel. Other code starts it through
 * ShowGameOverGroup or ShowGameSuccess, and rewarded-video outcomes come back through the public
 * AfterVideo and Fail methods. VideoAwardType records which reward the latest video request was
 * for. Each panel is a CanvasGroup whose alpha, interactable and blocksRaycasts are switched
 * together. The countdowns and fill bars all read _timer, and several paths save progress through
 * PlayerPrefsManager before reloading the active scene or loading scene 3.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ShowGameOver : MonoBehaviour
{
    #region SerializeField

    [SerializeField] private CanvasGroup _gameOverGroup;
    [SerializeField] private CanvasGroup _successGroup;

    [SerializeField] private CanvasGroup _detailsGroup;

    [SerializeField] private CanvasGroup _claimGroup;
    [SerializeField] private CanvasGroup _getItemGroup;

    [SerializeField] private HighScoreCount _highScoreCount;
    [SerializeField] private HandleScore _handleScore;
    [SerializeField] private HandleStar _handleStarOver;
    [SerializeField] private HandleStar _handleStarClaim;

    [SerializeField] private Text _timeCountDownOverText;
    [SerializeField] private Text _timeCountDownSuccessText;

    [SerializeField] private Image _fillAmountSuccess;
    [SerializeField] private Image _fillAmountOver;

    [SerializeField] private Button _continueButton;
    [SerializeField] private Button _claimButton;
    [Space(20)]
    [SerializeField] private float _timer;
    [Tooltip("How many time of death to show interstitial")]
    [SerializeField] private int _deathCountForAds;

    [SerializeField] private Button _claimx4ButtonByVideo;
    [SerializeField] private Button _getItemButtonByVideo;

    [SerializeField] private Button _replayButton;
    [SerializeField] private Button _nextStage;

    #endregion

    #region General

    /// <summary>
    /// Set per scene; it decides whether the next-stage button, the success panel and the story
    /// progress resets apply. Some methods read GamePlayManager's TypeOfScene instead.
    /// </summary>
    public SceneType TypeOfScene;
    /// <summary>
    /// Overwritten by each video button just before it requests a video.
    /// </summary>
    [SerializeField] public VideoAward VideoAwardType;
    private static ShowGameOver _instance;
    public static ShowGameOver Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<ShowGameOver>();
            }
            return _instance;
        }
    }

    #endregion

    #region Mission

    /// <summary>
    /// Game-over mission rows. GetMissionDetail reads three of them and takes child 0's first child
    /// as the stick and child 1 as the content.
    /// </summary>
    public List<Transform> Missions;
    /// <summary>
    /// Filled at runtime by GetMissionDetail, which appends three entries per call.
    /// </summary>
    [HideInInspector] public List<Transform> Sticks;
    [HideInInspector] public List<Transform> Contents;

    /// <summary>
    /// Rows for the success panel, with the same child layout as Missions.
    /// </summary>
    public List<Transform> MissionsSuccess;
    [HideInInspector] public List<Transform> SticksSuccess;
    [HideInInspector] public List<Transform> ContentsSuccess;

    /// <summary>
    /// Rows for the mission detail panel, with the same child layout as Missions.
    /// </summary>
    public List<Transform> MissionDetails;

    [SerializeField] private Text _missionDetailName;
    [HideInInspector] public List<Transform> DetailSticks;
    [HideInInspector] public List<Transform> DetailContents;
    #endregion

    #region Hide

    private float _timeCache;
    /// <summary>
    /// Set when success starts, so a game over in the same scene does not fill the over-panel
    /// mission rows.
    /// </summary>
    private bool _showingSuccess;
    /// <summary>
    /// Once true, ReachLimitToShowInterstitial never shows an interstitial. Nothing in this class
    /// sets it back to false; a scene reload creates a fresh instance.
    /// </summary>
    public bool WatchVideoToContinue;

    #endregion

    #region UnityBehaviorMethods

    private void Awake()
    {
        _claimx4ButtonByVideo.onClick.AddListener(ClaimX4BeforeVideo);
        _getItemButtonByVideo.onClick.AddListener(GetItemBeforeVideo);

        _continueButton.onClick.AddListener(ContinueButtonPress);
        _claimButton.onClick.AddListener(ShowInterstitialOrShowClaim);

        _replayButton.onClick.AddListener(ReplayGame);
        // Only story scenes hide and wire the next-stage button; endless scenes leave it as
        // authored.
        if (TypeOfScene == SceneType.StoriesMode)
        {
            _nextStage.gameObject.SetActive(false);
            _nextStage.onClick.AddListener(SuccessToNextStage);
        }
    }

    private void Start()
    {
        // In story mode this also sets Time.timeScale back to 1, which matters because
        // ShowMissionDetails sets it to 0 and time scale is global.
        HideMissionDetail();
        // Shows the full timer before any countdown starts. The invariant format keeps a dot
        // decimal, e.g. 5.5, whatever the device locale.
        _timeCountDownOverText.text = _timer.ToString(NumberFormatInfo.InvariantInfo);
        if (TypeOfScene == SceneType.StoriesMode)
        {
            _timeCountDownSuccessText.text = _timer.ToString(NumberFormatInfo.InvariantInfo);
            _successGroup.alpha = 0;
            _successGroup.interactable = false;
            _successGroup.blocksRaycasts = false;
        }
        _claimGroup.alpha = 0;
        _claimGroup.interactable = false;
        _claimGroup.blocksRaycasts = false;
        _gameOverGroup.alpha = 0;
        _gameOverGroup.interactable = false;
        _gameOverGroup.blocksRaycasts = false;
        _getItemGroup.alpha = 0;
        _getItemGroup.interactable = false;
        _getItemGroup.blocksRaycasts = false;
    }

    private void Update()
    {
    }

    #endregion

    #region Continue

    private void ContinueButtonPress()
    {
        VideoAwardType = VideoAward.Continue;
        AudioManager.Instance.PlayButtonClickSound();
        // Set before the video request so that no interstitial is stacked on the continue path. If
        // no rewarded video is ready, the press only plays a sound and logs.
        WatchVideoToContinue = true;
        AppsFlyerManager.Instance.LogButtonContinuePress();
        if (AdsMediation.Instance.IsRewardVideoReady())
        {
            AdsMediation.Instance.VideoMediation();
        }
    }

    /// <summary>
    /// Unlike WatchVideoContinueFail and ReplayGame, this leaves the saved last score, star, skull
    /// and treasure values untouched before reloading.
    /// </summary>
    public void ContinueAfterVideo()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void WatchVideoContinueFail()
    {
        // Adds this round's stars to the saved total, clears the carried-over run values and, in
        // story mode, the per-stage mission counters, then reloads as a fresh attempt. The steps
        // match ReplayGame except for its analytics and click sound.
        PlayerPrefsManager.Instance.AddAmountStarToData(GamePlayManager.Instance.Star);
        PlayerPrefsManager.Instance.SetLastScore(0);
        PlayerPrefsManager.Instance.SetLastStarInScene(0);
        PlayerPrefsManager.Instance.SetLastSkull(0);
        PlayerPrefsManager.Instance.SetLastTreasure(0);
        if (TypeOfScene == SceneType.StoriesMode)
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

        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    private void GetItemBeforeVideo()
    {
        VideoAwardType = VideoAward.GetItem;
        // Stars are added here, before the video result is known, so they are kept whether the
        // video succeeds or fails.
        PlayerPrefsManager.Instance.AddAmountStarToData(GamePlayManager.Instance.Star);
        AudioManager.Instance.PlayButtonClickSound();
        AppsFlyerManager.Instance.LogGetItemsClaimPopupPress();
        if (AdsMediation.Instance.IsRewardVideoReady())
        {
            AdsMediation.Instance.VideoMediation();
        }
    }

    public void GetItemAfterVideo()
    {
        _getItemGroup.alpha = 1;
        _getItemGroup.interactable = true;
        _getItemGroup.blocksRaycasts = true;

        // Expects the GetItem component on the group's third child (index 2); reordering those
        // children breaks this lookup.
        _getItemGroup.transform.GetChild(2).GetComponent<GetItem>().GetItemRandom();
    }

    /// <summary>
    /// Falls back to the claim popup with both video buttons disabled, so no further video can be
    /// requested from it.
    /// </summary>
    public void GetItemVideoFail()
    {
        _claimGroup.alpha = 1;
        _claimGroup.blocksRaycasts = true;
        _claimGroup.interactable = true;
        _handleStarClaim.SetStarTextWhenOver();
        _claimx4ButtonByVideo.interactable = false;
        _getItemButtonByVideo.interactable = false;
    }

    #endregion

    #region Restart

    private void ReplayGame()
    {
        // This round's stars go into the saved total before the run values are zeroed, so
        // replaying does not lose them.
        PlayerPrefsManager.Instance.AddAmountStarToData(GamePlayManager.Instance.Star);
        PlayerPrefsManager.Instance.SetLastScore(0);
        PlayerPrefsManager.Instance.SetLastStarInScene(0);
        PlayerPrefsManager.Instance.SetLastSkull(0);
        PlayerPrefsManager.Instance.SetLastTreasure(0);
        if (TypeOfScene == SceneType.StoriesMode)
        {
            AppsFlyerManager.Instance.LogButtonReplayStoriesPress();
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
        else
        {
            AppsFlyerManager.Instance.LogButtonReplayEndlessPress();
        }
        AudioManager.Instance.PlayButtonClickSound();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    #endregion

    #region GameSuccess

    private void SuccessToNextStage()
    {
        AudioManager.Instance.PlayButtonClickSound();
        // Advances the stage index, then loads scene 3 by build index. LoadScene does not stop
        // this method, so NextPressed is still set in the same call.
        StageManager.Instance.StageIndex++;
        SceneManager.LoadScene(3);
        StageManager.Instance.NextPressed = true;
    }

    #endregion

    #region Claimx4

    /// <summary>
    /// Unlike GetItemBeforeVideo, no stars are added here; the reward step is MultipleStar4Times in
    /// ClaimX4AfterVideo.
    /// </summary>
    private void ClaimX4BeforeVideo()
    {
        AppsFlyerManager.Instance.LogButtonClaimx4Press();
        VideoAwardType = VideoAward.Claimx4;
        AudioManager.Instance.PlayButtonClickSound();
        if (AdsMediation.Instance.IsRewardVideoReady())
        {
            AdsMediation.Instance.VideoMediation();
        }
    }

    public void ClaimX4AfterVideo()
    {
        // The star text is refreshed after the multiply so that it shows the new total. The x4
        // button is then disabled so the reward can be taken only once.
        PlayerPrefsManager.Instance.MultipleStar4Times();
        AppsFlyerManager.Instance.LogClaimx4Success();
        _claimGroup.alpha = 1;
        _claimGroup.blocksRaycasts = true;
        _claimGroup.interactable = true;
        _handleStarClaim.SetStarTextWhenOver();
        _claimx4ButtonByVideo.interactable = false;
    }

    /// <summary>
    /// Leaves the popup in the same state as success, but without the multiply or the success log.
    /// </summary>
    public void ClaimX4VideoFail()
    {
        _claimGroup.alpha = 1;
        _claimGroup.blocksRaycasts = true;
        _claimGroup.interactable = true;
        _handleStarClaim.SetStarTextWhenOver();
        _claimx4ButtonByVideo.interactable = false;
    }
    #endregion

    #region GameOver

    public void ShowGameOverGroup(float time)
    {
        // time is the delay in seconds before the panel fades in; the continue-count bookkeeping
        // in ShowGameOverCo happens at once.
        StartCoroutine(ShowGameOverCo(time));
    }

    private bool ReachLimitToShowInterstitial()
    {
        // When all four conditions hold (deaths at or above the threshold, internet, a loaded
        // interstitial, no continue video this round), the ad step and the death-count reset run
        // here as a side effect. Returning true tells ShowInterstitialOrShowClaim not to open the
        // claim popup itself.
        if (PlayerPrefsManager.Instance.TotalDeaths >= _deathCountForAds &&
            InternetCheck.Instance.HasInternet() && AdsMediation.Instance.IsInterstitialReady() && !WatchVideoToContinue)
        {
            ShowInterstitialAdsAndReset();
            return true;
        }
        return false;
    }

    /// <summary>
    /// The death count resets even when the remove-ads flag suppresses the ad; the claim popup then
    /// shows at once.
    /// </summary>
    private void ShowInterstitialAdsAndReset()
    {
        _gameOverGroup.alpha = 0;
        _gameOverGroup.blocksRaycasts = false;
        _gameOverGroup.interactable = false;
        if (!PlayerPrefsManager.Instance.GetRemoveAds)
        {
            AdsMediation.Instance.ShowInterstitialAds();
        }
        else
        {
            ShowClaimPopup();
        }
        PlayerPrefsManager.Instance.ResetDeathCount();
    }
    #endregion

    #region Success
    public void ShowGameSuccess(float time)
    {
        // Does nothing in endless scenes.
        if (TypeOfScene == SceneType.StoriesMode)
        {
            _nextStage.gameObject.SetActive(true);
            // Set before the delay, so a game over raised while waiting still sees it.
            _showingSuccess = true;
            ItemsManager.Instance.LockAllButtonWhenOver();
            StartCoroutine(ShowGameSuccessCo(time));
        }
    }

    IEnumerator ShowGameSuccessCo(float time)
    {
        _handleStarClaim.SetStarTextWhenOver();
        // Mission rows are filled before the wait so they are ready when the panel fades in. The
        // fade, the countdown text and the fill bar then run side by side, and the fill bar loads
        // scene 3 when it empties.
        GetMissionDetail(false);
        SetContentForMission(false);
        yield return new WaitForSeconds(time);
        StartCoroutine(ActiveCanvasGroup(_successGroup));
        StartCoroutine(CountDownCo(_timeCountDownSuccessText));
        StartCoroutine(DownFillAmountSuccessReloadCo(_fillAmountSuccess));
    }

    private void HideButtonContinue()
    {
        // Hides the button's parent, so anything grouped with it disappears too.
        _continueButton.transform.parent.gameObject.SetActive(false);
    }

    IEnumerator ShowGameOverCo(float time)
    {
        // If the increase adds one and the reset returns to zero, the sequence is: first game over
        // gives 1 and continue is hidden; second gives 2 and continue is offered when online with
        // a video ready; third gives 3, is offered, then resets. The fourth game over then behaves
        // like the first.
        PlayerPrefsManager.Instance.IncreaseContinueCount();
        if (!InternetCheck.Instance.HasInternet()
            || PlayerPrefsManager.Instance.GetContinueCount <= 1
            || !AdsMediation.Instance.IsRewardVideoReady())
        {
            HideButtonContinue();
        }
        if (PlayerPrefsManager.Instance.GetContinueCount >= 3)
        {
            PlayerPrefsManager.Instance.ResetContinueCount();
        }
        yield return new WaitForSeconds(time);
        StartCoroutine(ActiveCanvasGroup(_gameOverGroup));
        _handleStarClaim.SetStarTextWhenOver();
        // Over-panel mission rows are filled only when success is not showing, since the success
        // coroutine has already filled its own rows.
        if (TypeOfScene == SceneType.StoriesMode && !_showingSuccess)
        {
            GetMissionDetail(true);
            SetContentForMission(true);
        }

        if (TypeOfScene == SceneType.EndlessMode)
        {
            UpdateAllScores();
        }

        StartCoroutine(CountDownOverCo(_gameOverGroup, _timeCountDownOverText));
        // On these stages progress is saved at the current index and scene 3 loads at once. The
        // fill-bar coroutine below is still started in the same step.
        if (GamePlayManager.Instance.TypeOfScene == SceneType.StoriesMode
            && CheckMissionLastStage())
        {
            PlayerPrefsManager.Instance.SetStagePlayLastOfMap(StageManager.Instance.StageIndex);
            PlayerPrefsManager.Instance.SetMaximumStagePassed(StageManager.Instance.StageIndex);
            PlayerPrefsManager.Instance.SetStageStandby(StageManager.Instance.StageIndex);
            SceneManager.LoadScene(3);
        }

        StartCoroutine(DownFillAmountCo(_fillAmountOver));
    }

    private bool CheckMissionLastStage()
    {
        // True for stage indices 20, 40, 60 and so on; 21 leaves 1 and fails.
        return StageManager.Instance.StageIndex % 20 == 0;
    }
    IEnumerator ActiveCanvasGroup(CanvasGroup cg)
    {
        // Adds 0.12 per frame: 0, 0.12, …, 0.96, and the ninth step passes 1 and ends the loop.
        // Input is enabled only after the fade completes.
        while (cg.alpha < 1)
        {
            yield return new WaitForEndOfFrame();
            cg.alpha += 0.12f;
        }

        cg.interactable = true;
        cg.blocksRaycasts = true;
    }

    private void UpdateAllScores()
    {
        // Called for endless scenes only.
        _highScoreCount.UpdateHighScore();
        _handleScore.UpdateScore();
        _handleStarOver.SetStarTextWhenOver();
    }

    private void ShowInterstitialOrShowClaim()
    {
        // Skip button: opens the claim popup directly unless an interstitial was shown. On the
        // remove-ads path the helper has already opened the popup.
        AppsFlyerManager.Instance.LogButtonSkipPress();
        if (!ReachLimitToShowInterstitial())
        {
            ShowClaimPopup();
        }
    }

    public void ShowClaimPopup()
    {
        _gameOverGroup.alpha = 0;
        _gameOverGroup.blocksRaycasts = false;
        _gameOverGroup.interactable = false;

        TipsController.Instance.UpdateTips();

        // x4 needs at least one star this round plus internet and a ready rewarded video; the item
        // button needs only the last two.
        _claimx4ButtonByVideo.interactable = GamePlayManager.Instance.Star != 0 && InternetCheck.Instance.HasInternet() && AdsMediation.Instance.IsRewardVideoReady();
        _getItemButtonByVideo.interactable = InternetCheck.Instance.HasInternet() && AdsMediation.Instance.IsRewardVideoReady();

        _gameOverGroup.alpha = 0;
        _gameOverGroup.interactable = false;
        _gameOverGroup.blocksRaycasts = false;

        _claimGroup.alpha = 1;
        _claimGroup.interactable = true;
        _claimGroup.blocksRaycasts = true;
    }

    #endregion

    #region CountDown

    /// <summary>
    /// Ticks once per second from _timer. The clamp handles fractional timers, e.g. 2.5 → 1.5 → 0.5
    /// → 0. CountDownOverCo keeps its own count, so a game over during this countdown leaves it
    /// alone.
    /// </summary>
    IEnumerator CountDownCo(Text countText)
    {
        // A field, not a local, so two CountDownCo runs at once would share one counter.
        _timeCache = _timer;
        while (_timeCache > 0)
        {
            yield return new WaitForSeconds(1);
            _timeCache--;
            if (_timeCache < 0)
            {
                _timeCache = 0;
            }

            if (countText != null)
            {
                countText.text = _timeCache.ToString(NumberFormatInfo.InvariantInfo);
            }
        }
    }

    IEnumerator CountDownOverCo(CanvasGroup cg, Text countText)
    {
        // The end of this coroutine hides the text, so it is switched back on first.
        if (countText != null && !countText.gameObject.activeInHierarchy)
        {
            countText.gameObject.SetActive(true);
        }

        // With _timer 3 the text reads 3, 2, 1, 0 over three seconds and hides one second later.
        var timeCache = _timer;
        if (countText != null)
        {
            countText.text = timeCache.ToString(NumberFormatInfo.InvariantInfo);
            while (timeCache > 0)
            {
                yield return new WaitForSeconds(1);
                timeCache--;
                if (timeCache < 0)
                {
                    timeCache = 0;
                }

                countText.text = timeCache.ToString(NumberFormatInfo.InvariantInfo);
            }
            yield return new WaitForSeconds(1);
            countText.gameObject.SetActive(false);
        }
    }

    IEnumerator DownFillAmountCo(Image fillAmountImage)
    {
        // Drains from 1 toward 0 over _timer seconds of scaled time, e.g. with _timer 5, 0.5 s in
        // gives 0.9. It stalls while Time.timeScale is 0, and Image clamps the slightly negative
        // last value to 0.
        if (GamePlayManager.Instance.TypeOfScene == SceneType.StoriesMode)
        {
            float time = _timer;
            while (time > 0)
            {
                yield return new WaitForEndOfFrame();
                time -= Time.deltaTime;
                fillAmountImage.fillAmount = time / _timer;
            }
        }
        else
        {
            float time = _timer;
            while (time > 0)
            {
                yield return new WaitForEndOfFrame();
                time -= Time.deltaTime;
                fillAmountImage.fillAmount = time / _timer;
            }
        }
    }

    /// <summary>
    /// Same drain as DownFillAmountCo, but when empty it loads scene 3 without changing StageIndex,
    /// unlike SuccessToNextStage.
    /// </summary>
    IEnumerator DownFillAmountSuccessReloadCo(Image fillAmountImage)
    {
        float time = _timer;
        while (time > 0)
        {
            yield return new WaitForEndOfFrame();
            time -= Time.deltaTime;
            fillAmountImage.fillAmount = time / _timer;
        }
        SceneManager.LoadScene(3);
    }

    #endregion

    #region Mission

    /// <summary>
    /// Reads rows 0 to 2 by index, so each list needs at least three rows. It appends to the
    /// selected lists rather than replacing their contents.
    /// </summary>
    private void GetMissionDetail(bool over)
    {
        if (over)
        {
            Sticks.Add(Missions[0].GetChild(0).transform.GetChild(0));
            Sticks.Add(Missions[1].GetChild(0).transform.GetChild(0));
            Sticks.Add(Missions[2].GetChild(0).transform.GetChild(0));


            Contents.Add(Missions[0].GetChild(1));
            Contents.Add(Missions[1].GetChild(1));
            Contents.Add(Missions[2].GetChild(1));
        }
        else
        {
            SticksSuccess.Add(MissionsSuccess[0].GetChild(0).transform.GetChild(0));
            SticksSuccess.Add(MissionsSuccess[1].GetChild(0).transform.GetChild(0));
            SticksSuccess.Add(MissionsSuccess[2].GetChild(0).transform.GetChild(0));


            ContentsSuccess.Add(MissionsSuccess[0].GetChild(1));
            ContentsSuccess.Add(MissionsSuccess[1].GetChild(1));
            ContentsSuccess.Add(MissionsSuccess[2].GetChild(1));
        }
    }

    /// <summary>
    /// Same child layout as GetMissionDetail, for the detail panel's rows.
    /// </summary>
    private void GetMissionDetailForShowTarget()
    {
        DetailSticks.Add(MissionDetails[0].GetChild(0).transform.GetChild(0));
        DetailSticks.Add(MissionDetails[1].GetChild(0).transform.GetChild(0));
        DetailSticks.Add(MissionDetails[2].GetChild(0).transform.GetChild(0));


        DetailContents.Add(MissionDetails[0].GetChild(1));
        DetailContents.Add(MissionDetails[1].GetChild(1));
        DetailContents.Add(MissionDetails[2].GetChild(1));
    }

    private void SetContentForMission(bool over)
    {
        if (over)
        {
            MissionOverOrSuccess(Sticks, Missions, Contents);
        }
        else
        {
            MissionOverOrSuccess(SticksSuccess, MissionsSuccess, ContentsSuccess);
        }
    }

    private void MissionOverOrSuccess(List<Transform> listStick, List<Transform> listMission, List<Transform> listContent)
    {
        // Each stick shows the saved flag for (stage, position), every row is hidden, and then the
        // first missionCount rows are shown. For example, two missions show rows 0 and 1 and leave
        // row 2 hidden. missionCount must not exceed listMission's count.
        int stageIndex = StageManager.Instance.StageIndex;

        for (int i = 0; i < listStick.Count; i++)
        {
            listStick[i].gameObject.SetActive(PlayerPrefsManager.Instance.GetStageMissionComplete(stageIndex, i));
        }
        foreach (var mission in listMission)
        {
            mission.gameObject.SetActive(false);
        }
        int missionCount = StageManager.Instance.StageRequirements[stageIndex].Missions.Count;
        for (int i = 0; i < missionCount; i++)
        {
            for (int j = 0; j < missionCount; j++)
            {
                listMission[j].gameObject.SetActive(true);
            }
        }
        // Filling the row contents is left to MissionUtils.MissionDetail.
        MissionUtils.MissionDetail(missionCount, stageIndex, listContent);
    }

    public void ShowMissionDetails()
    {
        AppsFlyerManager.Instance.LogButtonMissionStoriesPress();
        // The label joins "stage", two spaces and the index, e.g. "stage  7".
        _missionDetailName.text = "stage  " + StageManager.Instance.StageIndex;
        GetMissionDetailForShowTarget();
        MissionOverOrSuccess(DetailSticks, MissionDetails, DetailContents);
        // Pauses gameplay while the panel is open; HideMissionDetail, run from Start, sets the
        // scale back to 1.
        Time.timeScale = 0;
        _detailsGroup.alpha = 1;
        _detailsGroup.blocksRaycasts = true;
        _detailsGroup.interactable = true;
    }

    private void HideMissionDetail()
    {
        // Uses GamePlayManager's scene type. In endless scenes neither the time scale nor the
        // panel is touched.
        if (GamePlayManager.Instance.TypeOfScene == SceneType.StoriesMode)
        {
            Time.timeScale = 1;
            _detailsGroup.alpha = 0;
            _detailsGroup.blocksRaycasts = false;
            _detailsGroup.interactable = false;
        }
    }

    #endregion
}
