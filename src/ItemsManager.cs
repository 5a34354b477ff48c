/*
 * Runs the four in-game item buttons (stretch, restrict, power and slow). Each press spends one
 * owned item or, when none is owned, buys one with stars at a fixed price. Counts, stars and
 * ownership live in PlayerPrefsManager, and this class shows them through the count labels, the
 * "+" price marker and the container colours. Stretch and restrict share one slot: either one
 * disables both, sets PlayerConfig.Distance and the sprite targets on PlayerRotator, and a
 * coroutine later restores the distance and re-enables both. Power and slow time out through
 * Invoke, and LockAllButtonWhenOver sets a flag that stops every pending restore from re-enabling
 * buttons.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ItemsManager : MonoBehaviour
{
    #region Variables

    /// <summary>
    /// Count labels. ShowOrHidePrice writes the owned count here, or "+" when none is owned.
    /// </summary>
    public Text StretchValue;
    public Text RestrictValue;
    public Text PowerValue;
    public Text SlowValue;

    /// <summary>
    /// Gets the "show" trigger whenever a purchase fails for lack of stars.
    /// </summary>
    [SerializeField]
    private Animator _notEnoughStarAnim;
    
    /// <summary>
    /// The container tint is _activeColor when an item can be pressed and _deactiveColor while it
    /// is disabled or its effect is running.
    /// </summary>
    [Space]
    [SerializeField]
    private Color _activeColor;
    [SerializeField] 
    private Color _deactiveColor;
    
    /// <summary>
    /// Star cost of buying one item when none is owned: 60 for stretch and restrict, 120 for power
    /// and slow.
    /// </summary>
    private int _itemStretchPrice = 60;
    private int _itemRestrictPrice = 60; 
    private int _itemPowerPrice = 120;
    private int _itemSlowPrice = 120;

    /// <summary>
    /// FillAmountCo drains the fillAmount of these icons during an effect. Each icon's parent must
    /// carry the Image used as its coloured container, which Awake fetches. Each icon must also
    /// have a Button component, which FillAmountCo disables.
    /// </summary>
    public Image StretchImg;
    public Image RestrictImg;
    public Image PowerImg;
    public Image SlowImg;
    
    private Image _stretchContainer;
    private Image _restrictContainer;
    private Image _powerContainer;
    private Image _slowContainer;
    
    [Space( 20f)]
    [SerializeField] 
    private Button _stretchButton;
    [SerializeField] 
    private Button _restrictButton;
    [SerializeField]
    private Button _powerButton;
    [SerializeField]
    private Button _slowButton;
    
    [SerializeField] 
    private Button _showMissionButton;
    
    /// <summary>
    /// _stretchConst and _restrictConst are written to PlayerConfig.Distance while their effect
    /// runs. _timeToStretch is the effect length in scaled seconds for all four items.
    /// _slowTimeScale is the Time.timeScale used during slow.
    /// </summary>
    [Space(10f)]
    [Tooltip("How long to stretch/restrict")]
    [SerializeField] 
    private float _stretchConst;
    [SerializeField] 
    private float _restrictConst;
    [SerializeField] 
    private float _timeToStretch;
    [SerializeField] 
    private float _slowTimeScale;

    /// <summary>
    /// Extra pause after a stretch or restrict ends, during which IsPressStretchButton stays true
    /// and both buttons stay disabled.
    /// </summary>
    private float _timeActiveItemDelay = .35f;
    /// <summary>
    /// Copy of _timeToStretch taken in Awake. It is the denominator of the fill ratio in
    /// FillAmountCo.
    /// </summary>
    private float _tempTime;
    /// <summary>
    /// Both start as the two constants in Awake and are exposed as RestrictDis and StretchDis.
    /// Either button moves both sprites by _stretchCache.
    /// </summary>
    private float _restrictCache;
    private float _stretchCache;

    private bool _usingExtendOrShorten;

    private bool _isRestrict;
    private bool _isRestoreLength;
    private bool _isRestoreStretch;
    private bool _isStretching;
    private bool _isSlowing;
    /// <summary>
    /// Set only by LockAllButtonWhenOver and never cleared in this class.
    /// </summary>
    private bool _isLocked;

    private static ItemsManager _instance;

    /// <summary>
    /// Hashed once, so each trigger call skips the string lookup.
    /// </summary>
    private readonly int _showHash = Animator.StringToHash("show");
    private readonly int _shakeHash = Animator.StringToHash("shake");

    /// <summary>
    /// Finds the scene's ItemsManager on first use and caches it. Unity's overloaded null check
    /// makes a destroyed instance compare as null, so the next access searches again. The result is
    /// null if no instance exists.
    /// </summary>
    public static ItemsManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<ItemsManager>();
            }
            return _instance;
        }
    }
   
    #endregion Variables
    
    #region Properties
    
    public bool UsingExtendOrShorten
    {
        get { return _usingExtendOrShorten; }
        set { _usingExtendOrShorten = value; }
    }
    
    public bool IsRestrict
    {
        get { return _isRestrict; }
        set { _isRestrict = value; }
    }
    
    public bool IsRestoreLength
    {
        get { return _isRestoreLength; }
        set { _isRestoreLength = value; }
    }
    
    public bool IsRestoreStretch
    {
        get { return _isRestoreStretch; }
        set { _isRestoreStretch = value; }
    }
    
    public bool IsStretching
    {
        get { return _isStretching; }
        set { _isStretching = value; }
    }
    
    public bool IsSlowing
    {
        get { return _isSlowing; }
        set { _isSlowing = value; }
    }
    
    public float RestrictDis
    {
        get { return _restrictCache; }
        set { _restrictCache = value; }
    }

    public float StretchDis
    {
        get { return _stretchCache; }
        set { _stretchCache = value; }
    }



    #endregion

    /// <summary>
    /// Hooks each button to its handler and caches the parent container Images. Only items that
    /// PlayerPrefsManager reports as usable are tinted active; the other containers keep the colour
    /// they have in the scene.
    /// </summary>
    private void Awake()
    {
        _restrictButton.onClick.AddListener(RestrictButtonPress);
        _stretchButton.onClick.AddListener(StretchButtonPress);
        _powerButton.onClick.AddListener(PowerButtonPress);
        _slowButton.onClick.AddListener(SlowButtonPress);

        _tempTime = _timeToStretch;
        
        _restrictCache = _restrictConst;
        _stretchCache = _stretchConst;

        _stretchContainer = StretchImg.transform.parent.GetComponent<Image>();
        _restrictContainer = RestrictImg.transform.parent.GetComponent<Image>();
        _powerContainer = PowerImg.transform.parent.GetComponent<Image>();
        _slowContainer = SlowImg.transform.parent.GetComponent<Image>();
        
        if (PlayerPrefsManager.Instance.CanStretch())
        {
            StretchColor(true);
        }
        
        if (PlayerPrefsManager.Instance.CanRestrict())
        {
            RestrictColor(true);
        }
        
        if (PlayerPrefsManager.Instance.CanPower())
        {
            PowerColor(true);
        }
        
        if (PlayerPrefsManager.Instance.CanSlow())
        {
            SlowColor(true);
        }
    }
    
    private void Start()
    {
        // Overrides the _stretchConst value that Awake copied in, so the sprite offset starts at
        // 0.5 whatever the Inspector holds.
        StretchDis = .5f;
        
        // ShowOrHidePrice replaces these texts just below, so a zero count ends up as "+" rather
        // than "0".
        StretchValue.text = PlayerPrefsManager.Instance.StretchCount.ToString();
        RestrictValue.text = PlayerPrefsManager.Instance.RestrictCount.ToString();
        PowerValue.text = PlayerPrefsManager.Instance.PowerCount.ToString();
        SlowValue.text = PlayerPrefsManager.Instance.SlowCount.ToString();

        ShowOrHidePrice(StretchValue,PlayerPrefsManager.Instance.StretchCount,_stretchButton);
        ShowOrHidePrice(RestrictValue,PlayerPrefsManager.Instance.RestrictCount,_restrictButton);
        ShowOrHidePrice(PowerValue,PlayerPrefsManager.Instance.PowerCount,_powerButton);
        ShowOrHidePrice(SlowValue,PlayerPrefsManager.Instance.SlowCount,_slowButton);  
    }

    /// <summary>
    /// Positive counts show the number and hide the button's second child (index 1). A count of
    /// zero or less shows "+" and shows that child. The button needs at least two children, or
    /// GetChild throws. Example: count 3 gives "3" with the child hidden, and count 0 gives "+"
    /// with it visible.
    /// </summary>
    private void ShowOrHidePrice(Text value, int count, Component button)
    {
        if (count > 0)
        {
            value.text = count.ToString();
            button.transform.GetChild(1).gameObject.SetActive(false);
        }
        else
        {
            value.text = "+";
            button.transform.GetChild(1).gameObject.SetActive(true);
        }
    }
    
    private void Update()
    {
    }
    
    /// <summary>
    /// The four colour methods change only the container tint. They never touch whether the button
    /// is enabled.
    /// </summary>
    private void StretchColor(bool active)
    {
        if(active)
        {
            _stretchContainer.color = _activeColor;
        }
        else
        {
            _stretchContainer.color = _deactiveColor;
        }
    }
    
    private void RestrictColor(bool active)
    {
        if(active)
        {
            _restrictContainer.color = _activeColor;
        }
        else
        {
            _restrictContainer.color = _deactiveColor;
        }
    }
    
    private void PowerColor(bool active)
    {
        if(active)
        {
            _powerContainer.color = _activeColor;
        }
        else
        {
            _powerContainer.color = _deactiveColor;
        }
    }
    
    private void SlowColor(bool active)
    {
        if(active)
        {
            _slowContainer.color = _activeColor;
        }
        else
        {
            _slowContainer.color = _deactiveColor;
        }
    }
    
    /// <summary>
    /// Ignored while a restrict runs. With an item in stock the press spends it. Otherwise it tries
    /// to buy one, and a successful purchase only restocks and re-enables the button, so a second
    /// press is needed to use the item.
    /// </summary>
    private void StretchButtonPress()
    {
        if(_isRestrict) return;

        if (PlayerPrefsManager.Instance.CanStretch())
        {
            // In stories mode, a stretch pressed while PlayerPrefsManager.Power is true counts
            // toward the StretchPowerSameTime tally.
            if (GamePlayManager.Instance.TypeOfScene == SceneType.StoriesMode)
            {
                if (PlayerPrefsManager.Instance.Power)
                {
                    GamePlayManager.Instance.StretchPowerSameTime += 1;
                    GamePlayManager.Instance.CheckAllMissionComplete();
                }
                
            }
            AppsFlyerManager.Instance.UseItemStretch();
            // Marked before the mission checks, as power is, so that they see stretch as active.
            _isStretching = true;
            GamePlayManager.Instance.EndlessCheckForUseItemAndCollect();
            CameraShake.Instance.ShakeEquipItem();
            
            _usingExtendOrShorten = true;

            // Stretch and restrict are both disabled, so neither can start again until
            // RestoreStretch re-enables them.
            DeactiveButton(_restrictButton);
            DeactiveButton(_stretchButton);
            StretchColor(false);
            RestrictColor(false);

            GamePlayManager.Instance.CheckStretch();
            PlayerRotator.Instance.IsTimeScaleLine = true;
            AudioManager.Instance.PlayButtonClickSound();
            
            PlayerRotator.Instance.IsPressStretchButton = true;
            // Distance holds _stretchConst until RestoreStretch puts back CacheDistance.
            PlayerConfig.Instance.Distance = _stretchConst;
            PlayerPrefsManager.Instance.SubtractStretch();
        
            // The y target of both sprites moves by _stretchCache, up when RootA is set and down
            // otherwise. Example: SpriteA at y 1.2 with the 0.5 set in Start gives 1.7 when RootA
            // is set, or 0.7 when it is not.
            if (PlayerRotator.Instance.RootA)
            {
                PlayerRotator.Instance.TempPositionSpriteA =
                    PlayerConfig.Instance.SpriteA.transform.localPosition.y + _stretchCache;
                PlayerRotator.Instance.TempPositionSpriteB =
                    PlayerConfig.Instance.SpriteB.transform.localPosition.y + _stretchCache;
            }
            
            else if (!PlayerRotator.Instance.RootA)
            {
                PlayerRotator.Instance.TempPositionSpriteA =
                    PlayerConfig.Instance.SpriteA.transform.localPosition.y - _stretchCache;
                PlayerRotator.Instance.TempPositionSpriteB =
                    PlayerConfig.Instance.SpriteB.transform.localPosition.y - _stretchCache;
            }
            
            // The label shows the decremented count at once. A count of zero reads "0" here until
            // RestoreStretch calls ShowOrHidePrice and changes it to "+".
            StretchValue.GetComponent<Animator>().SetTrigger(_shakeHash);
            StretchValue.text = PlayerPrefsManager.Instance.StretchCount.ToString();
            
            // Both coroutines run on scaled time, so a running slow makes the stretch last longer
            // in real seconds.
            StartCoroutine(RestoreStretch(_timeToStretch));
            StartCoroutine(FillAmountCo(StretchImg));
        }
        else
        {
            if (PlayerPrefsManager.Instance.EnoughStar(_itemStretchPrice))
            {
                PlayerPrefsManager.Instance.AddStretch();
                PlayerPrefsManager.Instance.SubtractAmountStarToData(_itemStretchPrice);
                PlayerPrefsManager.Instance.AddBuyStretch();
                AppsFlyerManager.Instance.LogBuyStretchAtScene();
                ShowOrHidePrice(StretchValue,PlayerPrefsManager.Instance.StretchCount,_stretchButton);
                ActiveButtonStretch();
            }
            else
            {
                // When stars are short, nothing changes except the warning animation.
                _notEnoughStarAnim.SetTrigger(_showHash);
            }
        }
    }

    /// <summary>
    /// Mirrors StretchButtonPress with the direction reversed. It is ignored while a stretch runs,
    /// writes _restrictConst to Distance, and moves both sprite targets by _stretchCache the other
    /// way: down when RootA is set, up otherwise.
    /// </summary>
    private void RestrictButtonPress()
    {
        if(_isStretching) return;

        if (PlayerPrefsManager.Instance.CanRestrict())
        {
            AppsFlyerManager.Instance.UseItemRestrict();
            CameraShake.Instance.ShakeEquipItem();
            
            _usingExtendOrShorten = true;

            DeactiveButton(_restrictButton);
            DeactiveButton(_stretchButton);
            StretchColor(false);
            RestrictColor(false);

            GamePlayManager.Instance.CheckRestrict();

            PlayerRotator.Instance.IsTimeScaleLine = true;
            AudioManager.Instance.PlayButtonClickSound();

            // _isRestrict is raised only after CheckRestrict has run, the reverse of stretch,
            // which raises its flag before the mission checks.
            _isRestrict = true;
            PlayerRotator.Instance.IsPressStretchButton = true;
            PlayerConfig.Instance.Distance = _restrictConst;
            PlayerPrefsManager.Instance.SubtractRestrict();
        
            if (PlayerRotator.Instance.RootA)
            {
                
                PlayerRotator.Instance.TempPositionSpriteA =
                    PlayerConfig.Instance.SpriteA.transform.localPosition.y - _stretchCache;
                
                PlayerRotator.Instance.TempPositionSpriteB =
                    PlayerConfig.Instance.SpriteB.transform.localPosition.y - _stretchCache;
            }
            
            else if (!PlayerRotator.Instance.RootA)
            {
                PlayerRotator.Instance.TempPositionSpriteA =
                    PlayerConfig.Instance.SpriteA.transform.localPosition.y + _stretchCache;
                PlayerRotator.Instance.TempPositionSpriteB =
                    PlayerConfig.Instance.SpriteB.transform.localPosition.y + _stretchCache;
            }

            _usingExtendOrShorten = true;
            RestrictValue.GetComponent<Animator>().SetTrigger(_shakeHash);
            RestrictValue.text = PlayerPrefsManager.Instance.RestrictCount.ToString();
            
            StartCoroutine(RestoreRestrict(_timeToStretch));
            StartCoroutine(FillAmountCo(RestrictImg));
        }
        else
        {
            if (PlayerPrefsManager.Instance.EnoughStar(_itemRestrictPrice))
            {
                PlayerPrefsManager.Instance.AddRestrict();
                PlayerPrefsManager.Instance.SubtractAmountStarToData(_itemRestrictPrice);
                PlayerPrefsManager.Instance.AddBuyRestrict();
                AppsFlyerManager.Instance.LogBuyRestrictAtScene();
                ShowOrHidePrice(RestrictValue,PlayerPrefsManager.Instance.RestrictCount,_restrictButton);
                ActiveButtonRestrict();
            }
            else
            {
                _notEnoughStarAnim.SetTrigger(_showHash);
            }
        }
    }


    /// <summary>
    /// Ends a stretch after time scaled seconds. It refreshes the label, clears _isStretching, sets
    /// the restore flags and puts PlayerConfig.Distance back from CacheDistance.
    /// IsPressStretchButton stays true for another _timeActiveItemDelay, and only then, unless
    /// locked, do both buttons come back. Example: with _timeToStretch 3 at normal speed, the
    /// buttons return 3.35 s after the press.
    /// </summary>
    private IEnumerator RestoreStretch(float time)
    {
        _usingExtendOrShorten = true;
        
        yield return new WaitForSeconds(time);
        
        ShowOrHidePrice(StretchValue,PlayerPrefsManager.Instance.StretchCount,_stretchButton);
        _isStretching = false;
        PlayerRotator.Instance.IsTimeScaleLine = true;
        PlayerRotator.Instance.IsPressStretchButton = true;
        // The two restore flags are kept exclusive. The end of a stretch sets _isRestoreStretch
        // and clears _isRestoreLength, and RestoreRestrict does the reverse.
        _isRestoreStretch = true;
        _isRestoreLength = false;
        PlayerConfig.Instance.Distance = PlayerConfig.Instance.CacheDistance;
        
        _usingExtendOrShorten = false;
        
        yield return new WaitForSeconds(_timeActiveItemDelay);
        
        PlayerRotator.Instance.IsPressStretchButton = false;
       
        if (_isLocked) yield break;
        ActiveButtonRestrict();
        ActiveButtonStretch();
    }

    /// <summary>
    /// Runs the same sequence as RestoreStretch for a restrict, but clears _isRestrict and sets
    /// _isRestoreLength instead.
    /// </summary>
    private IEnumerator RestoreRestrict(float time)
    {
        _usingExtendOrShorten = true;
        
        yield return new WaitForSeconds(time);
        
        ShowOrHidePrice(RestrictValue,PlayerPrefsManager.Instance.RestrictCount,_restrictButton);
        _isRestrict = false;
        PlayerRotator.Instance.IsTimeScaleLine = true;
        PlayerRotator.Instance.IsPressStretchButton = true;
        _isRestoreLength = true;
        _isRestoreStretch = false;
        PlayerConfig.Instance.Distance = PlayerConfig.Instance.CacheDistance;
        
        _usingExtendOrShorten = false;
        
        yield return new WaitForSeconds(_timeActiveItemDelay);
        
        PlayerRotator.Instance.IsPressStretchButton = false;
        
        if (_isLocked) yield break;
        ActiveButtonRestrict();
        ActiveButtonStretch();
    }

    /// <summary>
    /// Power has no guard against stretch or restrict and no running flag. Its button is disabled
    /// for the effect, and SetColorForPowerButton re-enables it _timeToStretch scaled seconds later
    /// through Invoke.
    /// </summary>
    private void PowerButtonPress()
    {
        if (PlayerPrefsManager.Instance.CanPower())
        {
            PlayerPrefsManager.Instance.UsingPower();

            // Counts the same StretchPowerSameTime tally from the other side: power pressed while
            // a stretch is running in stories mode.
            if (GamePlayManager.Instance.TypeOfScene == SceneType.StoriesMode)
            {
                if (_isStretching)
                {
                    GamePlayManager.Instance.StretchPowerSameTime += 1;
                    GamePlayManager.Instance.IsAllMissionStoryComplete();
                }
            }
            
            AppsFlyerManager.Instance.UseItemPower();
            
            DeactiveButton(_powerButton);
            PowerColor(false);

            PlayerCollider.Instance.PlayPowerFx();

            GamePlayManager.Instance.EndlessCheckForUseItemAndCollect();
            AudioManager.Instance.PlayButtonClickSound();
            
            GamePlayManager.Instance.CheckPower();
            PlayerPrefsManager.Instance.SubtractPower();

            PowerValue.GetComponent<Animator>().SetTrigger(_shakeHash);
            PowerValue.text = PlayerPrefsManager.Instance.PowerCount.ToString();
            
            StartCoroutine(FillAmountCo(PowerImg));

            // Invoke looks the method up by this name string, so renaming SetColorForPowerButton
            // also needs this string changed.
            Invoke("SetColorForPowerButton",_timeToStretch);
        }
        else
        {
            if (PlayerPrefsManager.Instance.EnoughStar(_itemPowerPrice))
            {
                PlayerPrefsManager.Instance.AddPower();
                PlayerPrefsManager.Instance.SubtractAmountStarToData(_itemPowerPrice);
                PlayerPrefsManager.Instance.AddBuyPower();
                AppsFlyerManager.Instance.LogBuyPowerAtScene();
                ShowOrHidePrice(PowerValue,PlayerPrefsManager.Instance.PowerCount,_powerButton);
                ActiveButtonPower();
            }
            else
            {
                _notEnoughStarAnim.SetTrigger(_showHash);
            }
        }
        
    }

    /// <summary>
    /// Re-enables power unless locked. The tint follows CanPower, so with none left the button is
    /// enabled but tinted inactive, and a press goes into the buy path.
    /// </summary>
    private void SetColorForPowerButton()
    {
        if (_isLocked) return;
        PowerColor(PlayerPrefsManager.Instance.CanPower());
        _powerButton.enabled = true;
        ShowOrHidePrice(PowerValue,PlayerPrefsManager.Instance.PowerCount,_powerButton);
    }

    /// <summary>
    /// Slow changes the global Time.timeScale, which also stretches this class's own Invoke calls,
    /// WaitForSeconds and fill timers.
    /// </summary>
    private void SlowButtonPress()
    {
        if (PlayerPrefsManager.Instance.CanSlow())
        {
            AppsFlyerManager.Instance.UseItemSlow();
            DeactiveButton(_slowButton);
            SlowColor(false);

            _isSlowing = true;
            AudioManager.Instance.PlayButtonClickSound();
            
            GamePlayManager.Instance.CheckSlow();
            
            PlayerPrefsManager.Instance.SubtractSlow();
            // Example: _slowTimeScale 0.5 with _timeToStretch 3 makes RestoreTimeScale fire after
            // 6 real seconds. A scale of 0 would stop scaled time, and the Invoke would not fire.
            Time.timeScale = _slowTimeScale;
            
            SlowValue.GetComponent<Animator>().SetTrigger(_shakeHash);
            SlowValue.text = PlayerPrefsManager.Instance.SlowCount.ToString();
            
            Invoke("RestoreTimeScale",_timeToStretch);
            StartCoroutine(FillAmountCo(SlowImg));
        }
        else
        {
            if (PlayerPrefsManager.Instance.EnoughStar(_itemSlowPrice))
            {
                PlayerPrefsManager.Instance.AddSlow();
                PlayerPrefsManager.Instance.SubtractAmountStarToData(_itemSlowPrice);
                PlayerPrefsManager.Instance.AddBuySlow();
                AppsFlyerManager.Instance.LogBuySlowAtScene();
                ShowOrHidePrice(SlowValue,PlayerPrefsManager.Instance.SlowCount,_slowButton);
                ActiveButtonSlow();
            }
            else
            {
                _notEnoughStarAnim.SetTrigger(_showHash);
            }
        }
    }
    
    /// <summary>
    /// Sets the time scale back to 1 even when locked, so a round that ends during a slow still
    /// returns to normal speed. Only the button re-enable is skipped.
    /// </summary>
    private void RestoreTimeScale()
    {
        ShowOrHidePrice(SlowValue,PlayerPrefsManager.Instance.SlowCount,_slowButton);
        _isSlowing = false;
        Time.timeScale = 1;
        if (_isLocked) return;
        SlowColor(PlayerPrefsManager.Instance.CanSlow());
        _slowButton.enabled = true;
    }

    /// <summary>
    /// Drains img.fillAmount from full to empty over _timeToStretch scaled seconds, then snaps it
    /// back to 1. Example: with _timeToStretch 4, two seconds in the fill is 2 / 4 = 0.5. The Over
    /// check runs at the top of the loop, so the bar drains one more frame before the loop stops,
    /// and it stays partly drained. This method disables the image's own Button and never
    /// re-enables it.
    /// </summary>
    private IEnumerator FillAmountCo(Image img)
    {
        var run = false;
        var time = _timeToStretch;

        img.GetComponent<Button>().enabled = false;
        
        while(!run)
        {
            if (PlayerConfig.Instance.RotatorState == RotatorState.Over) run = true;
            
            if (time > 0)
            {
                yield return new WaitForEndOfFrame();
                
                time -= Time.deltaTime;

                img.fillAmount = time / _tempTime;
            }
            else
            {
                img.fillAmount = 1;
                time = _timeToStretch;
                run = true;
            }
        }
    }

    /// <summary>
    /// Stretch and restrict are tinted active without checking stock, so at zero they look usable
    /// and a press buys one. Power and slow below are tinted active only when an item is in stock.
    /// </summary>
    private void ActiveButtonRestrict()
    {
        _restrictButton.enabled = true;
        RestrictColor(true);
    }

    private void ActiveButtonStretch()
    {
        _stretchButton.enabled = true;
        StretchColor(true);
    }
  
    private void ActiveButtonPower()
    {
        _powerButton.enabled = true;
        if (PlayerPrefsManager.Instance.CanPower())
        {
            PowerColor(true);
        }
    }

    private void ActiveButtonSlow()
    {
        _slowButton.enabled = true;
        if (PlayerPrefsManager.Instance.CanSlow())
        {
            SlowColor(true);
        }
    }

    private static void DeactiveButton(Behaviour button)
    {
        button.enabled = false;
    }

    /// <summary>
    /// Called when the round ends. In endless mode the mission button is hidden by
    /// MissionController, and otherwise it is just disabled. Item effects still running then end
    /// without unlocking their buttons.
    /// </summary>
    public void LockAllButtonWhenOver()
    {
        // Never reset in this class, so the lock lasts for the rest of this object's life.
        _isLocked = true;
        if (GamePlayManager.Instance.TypeOfScene == SceneType.EndlessMode)
        {
            MissionController.Instance.HideButtonMissionWhenOver();
        }
        else
        {
            _showMissionButton.enabled = false;
        }
        
        _stretchButton.enabled = false;
        _powerButton.enabled = false;
        _slowButton.enabled = false;
        _restrictButton.enabled = false;

        StretchColor(false);
        RestrictColor(false);
        PowerColor(false);
        SlowColor(false);
    }
}
