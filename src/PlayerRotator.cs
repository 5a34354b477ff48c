/*
 * Spins a two-ended player body about whichever end is the current pivot by rotating this object's
 * own transform around that end's world position. Start caches the screen size in world units,
 * colours the sprites, connector line and trails, and records each end's starting local height.
 * Update sets the spin speed from the time manager's period, or eases it toward zero after a
 * story-mode success; LateUpdate then applies it, unless the game is over, paused or
 * IsTimeScaleLine is set. The touch methods choose the pivot end and direction, while the item
 * manager's stretch and restore flags make LateUpdate slide the free end toward a stored or offset
 * height, with a coroutine clearing those flags after a delay.
 */
using System.Collections;
using UnityEngine;

public class PlayerRotator : MonoBehaviour
{
    [SerializeField] private GameObject _successFx;
    /// <summary>
    /// Cached instance, filled lazily by Instance on first use.
    /// </summary>
    private static PlayerRotator _instance;
    private TrailRenderer _trailA;
    private TrailRenderer _trailB;
    /// <summary>
    /// World-space screen size; BothEndsHaveMovedOutside treats the screen as centred on the
    /// origin, spanning half of each value either way.
    /// </summary>
    private float _screenWidth;
    private float _screenHeight;
    /// <summary>
    /// Signed spin speed; LateUpdate scales it by deltaTime * 60, so a value of 1 gives about one
    /// degree per frame at 60 fps.
    /// </summary>
    private float _speed;
    private bool _run;
    /// <summary>
    /// True while SpriteA is the pivot; the touch methods set it, and LateUpdate uses it to decide
    /// which end the stretch code moves.
    /// </summary>
    [HideInInspector] public bool RootA = true;
    private LineRenderer _connector;
    private Transform _pivot;
    /// <summary>
    /// While true, LateUpdate skips rotation; DelayRotationUpdate clears it.
    /// </summary>
    [HideInInspector] public bool IsTimeScaleLine;
    [HideInInspector] public bool IsPressStretchButton;
    [HideInInspector] public bool IsRestoreStretch;
    /// <summary>
    /// Local y of each end as recorded in Start; used as the base height by the stretch and restore
    /// branches.
    /// </summary>
    [HideInInspector] public float TempPositionSpriteA;
    [HideInInspector] public float TempPositionSpriteB;
    /// <summary>
    /// Record which end was the pivot during the last stretch so a later restore knows which end
    /// moved; while both are false, the RootA restore branch does nothing.
    /// </summary>
    private bool _rootAisBefore;
    private bool _rootBisBefore;
    private bool _successFxCreated;
    private Period _period;
    [HideInInspector] public bool Success;
    /// <summary>
    /// Seconds DelayRotationUpdate waits before clearing the stretch flags.
    /// </summary>
    private float _timeDelayRotation = 1.5f;
    /// <summary>
    /// Spin direction; when false, Update negates the freshly read period speed every frame.
    /// </summary>
    private bool _positive = true;
    
    #region Singleton
    /// <summary>
    /// Searches the scene on first access, or again after the cached object is destroyed; returns
    /// null if no rotator exists.
    /// </summary>
    public static PlayerRotator Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<PlayerRotator>();
            }
            return _instance;
        }
    }
    #endregion
    private void Awake()
    {
        
    }
    /// <summary>
    /// The connector and both trails are fetched before SetColors, which writes their colours; the
    /// trails record nothing for the first 0.1 seconds.
    /// </summary>
    void Start()
    {
        _screenWidth = ScreenSize.GetScreenToWorldWidth();
        _screenHeight = ScreenSize.GetScreenToWorldHeight();
        _connector = GetComponentInChildren<LineRenderer>();
        _trailA = PlayerConfig.Instance.SpriteA.transform.GetComponent<TrailRenderer>();
        _trailA.enabled = false;
        _trailB = PlayerConfig.Instance.SpriteB.transform.GetComponent<TrailRenderer>();
        _trailB.enabled = false;
        StartCoroutine(EnableTrailsAfterSomeDelay());

        SetColors();
        _speed = PlayerConfig.Instance.SpeedPeriod1;
        // SpriteA starts as the pivot, matching RootA's initial true.
        _pivot = PlayerConfig.Instance.SpriteA.transform;
        TempPositionSpriteA = PlayerConfig.Instance.SpriteA.transform.localPosition.y;
        TempPositionSpriteB = PlayerConfig.Instance.SpriteB.transform.localPosition.y;
    }
    private IEnumerator EnableTrailsAfterSomeDelay()
    {
        yield return new WaitForSeconds(0.1f);
        _trailA.enabled = true;
        _trailB.enabled = true;
    }
    /// <summary>
    /// Trails take each end's colour at alpha 0.3; the connector takes the pivot end's colour,
    /// which is SpriteA at start.
    /// </summary>
    private void SetColors()
    {
        PlayerConfig.Instance.SpriteA.color = PlayerConfig.Instance.ColorA;
        PlayerConfig.Instance.SpriteB.color = PlayerConfig.Instance.ColorB;
        _connector.startColor = _connector.endColor = PlayerConfig.Instance.ColorA;
        _trailA.startColor = new Color(PlayerConfig.Instance.ColorA.r, PlayerConfig.Instance.ColorA.g, PlayerConfig.Instance.ColorA.b, 0.3f);
        _trailB.startColor = new Color(PlayerConfig.Instance.ColorB.r, PlayerConfig.Instance.ColorB.g, PlayerConfig.Instance.ColorB.b, 0.3f);
    }
    /// <summary>
    /// Returns true only when both ends are outside at once. Example: screen width 10 gives x
    /// bounds of -5 to 5; SpriteA at x = 6 with SpriteB at x = 4 returns false.
    /// </summary>
    bool BothEndsHaveMovedOutside()
    {
        if (PlayerConfig.Instance.SpriteA.transform.position.x > _screenWidth / 2 || PlayerConfig.Instance.SpriteA.transform.position.x < -_screenWidth / 2 ||
            PlayerConfig.Instance.SpriteA.transform.position.y > _screenHeight / 2 || PlayerConfig.Instance.SpriteA.transform.position.y < -_screenHeight / 2)
        {
            if (PlayerConfig.Instance.SpriteB.transform.position.x > _screenWidth / 2 || PlayerConfig.Instance.SpriteB.transform.position.x < -_screenWidth / 2 ||
                PlayerConfig.Instance.SpriteB.transform.position.y > _screenHeight / 2 || PlayerConfig.Instance.SpriteB.transform.position.y < -_screenHeight / 2)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Lerp with t = deltaTime removes that fraction of the remaining speed each frame: a speed of
    /// 2 with deltaTime 0.02 becomes 1.96, approaching zero without reaching it exactly.
    /// </summary>
    void SlowDownRotation()
    {
        _speed = Mathf.Lerp(_speed, 0, Time.deltaTime);
    }
    /// <summary>
    /// Outside the success case, the speed is reassigned from the period every frame, so _positive,
    /// not the negation done in LeftTouch, is what keeps the direction across frames.
    /// </summary>
    private void Update()
    {
        if (GamePlayManager.Instance.TypeOfScene == SceneType.StoriesMode && Success)
        {
            SlowDownRotation();
            // The success effect is spawned once, at the world origin.
            if (!_successFxCreated)
            {
                Instantiate(_successFx, new Vector3(0, 0, 0), Quaternion.identity);
            }
            _successFxCreated = true;
        }
        else
        {
            CalculateSpeedPeriod();
            if (!_positive)
            {
                _speed = -_speed;
            }
        }
    }
    /// <summary>
    /// A period with no matching case leaves _speed unchanged.
    /// </summary>
    void CalculateSpeedPeriod()
    {
        _period = TimeManager.Instance.TimePeriod;
        switch (_period)
        {
            case Period.Period1:
                _speed = PlayerConfig.Instance.SpeedPeriod1;
                break;
            case Period.Period2:
                _speed = PlayerConfig.Instance.SpeedPeriod2;
                break;
            case Period.Period3:
                _speed = PlayerConfig.Instance.SpeedPeriod3;
                break;
            case Period.Period4:
                _speed = PlayerConfig.Instance.SpeedPeriod4;
                break;
            case Period.Period5:
                _speed = PlayerConfig.Instance.SpeedPeriod5;
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Runs after Update, so it rotates with this frame's speed; when the state is Over or the game
    /// is paused, it returns before both the stretch handling and the rotation.
    /// </summary>
    void LateUpdate()
    {
        if (PlayerConfig.Instance != null && PlayerConfig.Instance.RotatorState == RotatorState.Over)
        {
            return;
        }
        if (GamePlayManager.Instance != null && GamePlayManager.Instance.Paused)
        {
            return;
        }
        // Setting the state to Over makes later frames return early, so GameOver is called once,
        // though this frame still goes on to move and rotate.
        if (BothEndsHaveMovedOutside())
        {
            if (PlayerConfig.Instance != null)
            {
                PlayerConfig.Instance.RotatorState = RotatorState.Over;
            }
            GamePlayUIManager.Instance.MovedOutside = true;
            if (GamePlayManager.Instance != null)
            {
                GamePlayManager.Instance.GameOver();
            }
        }
        if (PlayerConfig.Instance != null)
        {
            // While stretching or restricted, the free end slides back toward its Start height at
            // 1.5 units per second. A new DelayRotationUpdate starts on every frame this runs, and
            // the first one to finish clears IsPressStretchButton, ending the branch.
            if (ItemsManager.Instance.IsStretching || ItemsManager.Instance.IsRestrict)
            {
                if (RootA && IsPressStretchButton)
                {
                    PlayerConfig.Instance.SpriteB.transform.localPosition =
                    Vector3.MoveTowards(PlayerConfig.Instance.SpriteB.transform.localPosition, new Vector3(PlayerConfig.Instance.SpriteB.transform.localPosition.x, 
                        TempPositionSpriteB, PlayerConfig.Instance.SpriteB.transform.localPosition.z), 1.5f * Time.deltaTime);
                    _rootAisBefore = true;
                    _rootBisBefore = false;
                    StartCoroutine(DelayRotationUpdate());
                    // Connector point 1 follows the pivot end and point 0 the moving end.
                    _connector.SetPosition(1, PlayerConfig.Instance.SpriteA.transform.localPosition);
                    _connector.SetPosition(0, PlayerConfig.Instance.SpriteB.transform.localPosition);
                }
                else if (!RootA && IsPressStretchButton)
                {
                    PlayerConfig.Instance.SpriteA.transform.localPosition =
                    Vector3.MoveTowards(PlayerConfig.Instance.SpriteA.transform.localPosition, new Vector3(PlayerConfig.Instance.SpriteA.transform.localPosition.x, 
                        TempPositionSpriteA, PlayerConfig.Instance.SpriteA.transform.localPosition.z), 1.5f * Time.deltaTime);
                    _rootAisBefore = false;
                    _rootBisBefore = true;
                    StartCoroutine(DelayRotationUpdate());
                    _connector.SetPosition(1, PlayerConfig.Instance.SpriteB.transform.localPosition);
                    _connector.SetPosition(0, PlayerConfig.Instance.SpriteA.transform.localPosition);
                }
            }
            else if(ItemsManager.Instance.IsRestoreStretch || ItemsManager.Instance.IsRestoreLength)
            {
                if (RootA && IsPressStretchButton)
                {
                    if (_rootAisBefore && !_rootBisBefore)
                    {
                        var dis = ItemsManager.Instance.StretchDis;
                        float pos = 0;
                        if (ItemsManager.Instance.IsRestoreStretch)
                        {
                            pos = TempPositionSpriteB - dis;
                        }
                        else if(ItemsManager.Instance.IsRestoreLength)
                        {
                            pos = TempPositionSpriteB + dis;
                        }
                        PlayerConfig.Instance.SpriteB.transform.localPosition =
                        Vector3.MoveTowards(PlayerConfig.Instance.SpriteB.transform.localPosition, new Vector3(PlayerConfig.Instance.SpriteB.transform.localPosition.x,
                            pos, PlayerConfig.Instance.SpriteB.transform.localPosition.z), 1.5f * Time.deltaTime);
                        StartCoroutine(DelayRotationUpdate());
                        _connector.SetPosition(1, PlayerConfig.Instance.SpriteA.transform.localPosition);
                        _connector.SetPosition(0, PlayerConfig.Instance.SpriteB.transform.localPosition);
                    }
                    // SpriteB was the pivot during the stretch but SpriteA pivots now, so SpriteB
                    // only returns to its base height.
                    if (_rootBisBefore && !_rootAisBefore)
                    {
                        PlayerConfig.Instance.SpriteB.transform.localPosition =
                        Vector3.MoveTowards(PlayerConfig.Instance.SpriteB.transform.localPosition, new Vector3(PlayerConfig.Instance.SpriteB.transform.localPosition.x,
                            TempPositionSpriteB, PlayerConfig.Instance.SpriteB.transform.localPosition.z), 1.5f * Time.deltaTime);
                        StartCoroutine(DelayRotationUpdate());
                        _connector.SetPosition(1, PlayerConfig.Instance.SpriteA.transform.localPosition);
                        _connector.SetPosition(0, PlayerConfig.Instance.SpriteB.transform.localPosition);
                    }
                }
                else if (!RootA && IsPressStretchButton)
                {
                    // Mirror of the case above: SpriteA, the pivot during the stretch, returns to
                    // its base height.
                    if (_rootAisBefore)
                    {
                        PlayerConfig.Instance.SpriteA.transform.localPosition =
                        Vector3.MoveTowards(PlayerConfig.Instance.SpriteA.transform.localPosition, new Vector3(PlayerConfig.Instance.SpriteA.transform.localPosition.x, 
                            TempPositionSpriteA, PlayerConfig.Instance.SpriteA.transform.localPosition.z), 1.5f * Time.deltaTime);
                        StartCoroutine(DelayRotationUpdate());
                        _connector.SetPosition(1, PlayerConfig.Instance.SpriteB.transform.localPosition);
                        _connector.SetPosition(0, PlayerConfig.Instance.SpriteA.transform.localPosition);
                    }
                    else if(_rootBisBefore)
                    {
                        // Mirrors the SpriteB restore with the signs swapped: a stretch restore
                        // adds StretchDis and a length restore subtracts it.
                        var dis = ItemsManager.Instance.StretchDis;
                        float pos = 0;
                        if (ItemsManager.Instance.IsRestoreStretch)
                        {
                            pos = TempPositionSpriteA + dis;
                        }
                        else if (ItemsManager.Instance.IsRestoreLength)
                        {
                            pos = TempPositionSpriteA - dis;
                        }
                        PlayerConfig.Instance.SpriteA.transform.localPosition =
                        Vector3.MoveTowards(PlayerConfig.Instance.SpriteA.transform.localPosition, new Vector3(PlayerConfig.Instance.SpriteA.transform.localPosition.x, 
                            pos, PlayerConfig.Instance.SpriteA.transform.localPosition.z), 1.5f * Time.deltaTime);
                        StartCoroutine(DelayRotationUpdate());
                        _connector.SetPosition(1, PlayerConfig.Instance.SpriteB.transform.localPosition);
                        _connector.SetPosition(0, PlayerConfig.Instance.SpriteA.transform.localPosition);
                    }
                }
            }
            else
            {
                // With no item effect active, SpriteB's local y is forced to Distance every frame;
                // SpriteA is not moved.
                PlayerConfig.Instance.SpriteB.transform.localPosition = new Vector3(PlayerConfig.Instance.SpriteB.transform.localPosition.x, PlayerConfig.Instance.Distance,
                    PlayerConfig.Instance.SpriteB.transform.localPosition.z);
                _connector.SetPosition(1, PlayerConfig.Instance.SpriteA.transform.localPosition);
                _connector.SetPosition(0, PlayerConfig.Instance.SpriteB.transform.localPosition);
            }
        }
        if (!IsTimeScaleLine)
        {
            // Rotates about the z axis through the pivot's world position, so the pivot end stays
            // in place while the other end sweeps around it.
            transform.RotateAround(_pivot.position, Vector3.forward, _speed * Time.deltaTime * 60);
        }
    }
    /// <summary>
    /// After _timeDelayRotation seconds, clears the rotation and stretch flags and the item
    /// manager's UsingExtendOrShorten.
    /// </summary>
    IEnumerator DelayRotationUpdate()
    {
        yield return new WaitForSeconds(_timeDelayRotation);
        IsTimeScaleLine = false;
        IsPressStretchButton = false;
        ItemsManager.Instance.UsingExtendOrShorten = false;
    }
    /// <summary>
    /// Pivots on SpriteB with a negative direction; the direct negation of _speed only holds until
    /// the next Update recomputes it.
    /// </summary>
    public void LeftTouch()
    {
        _positive = false;
        RootA = false;
        _pivot = PlayerConfig.Instance.SpriteB.transform;
        _speed = -_speed;
        _connector.startColor = _connector.endColor = PlayerConfig.Instance.ColorB;
    }
    /// <summary>
    /// Unlike LeftTouch it leaves _speed as is, since Update recomputes a positive speed from the
    /// period.
    /// </summary>
    public void RightTouch()
    {
        _positive = true;
        RootA = true;
        _pivot = PlayerConfig.Instance.SpriteA.transform;
        _connector.startColor = _connector.endColor = PlayerConfig.Instance.ColorA;
    }
    /// <summary>
    /// Ice variant: changes only the direction and keeps the current pivot end, recolouring the
    /// connector to match that end.
    /// </summary>
    public void LeftTouchForIce()
    {
        _positive = false;
        if (!RootA)
        {
            _pivot = PlayerConfig.Instance.SpriteB.transform;
            _connector.startColor = _connector.endColor = PlayerConfig.Instance.ColorB;
        }
        else if (RootA)
        {
            _pivot = PlayerConfig.Instance.SpriteA.transform;
            _connector.startColor = _connector.endColor = PlayerConfig.Instance.ColorA;
        }
    }
    /// <summary>
    /// Toggles the direction after 0.1 seconds.
    /// </summary>
    IEnumerator ChangePositive()
    {
        yield return new WaitForSeconds(0.1f);
        _positive = !_positive;
    }
    public void RightTouchForIce()
    {
        _positive = true;
        if (RootA)
        {
            _pivot = PlayerConfig.Instance.SpriteA.transform;
            _connector.startColor = _connector.endColor = PlayerConfig.Instance.ColorA;
        }
        else if (!RootA)
        {
            _pivot = PlayerConfig.Instance.SpriteB.transform;
            _connector.startColor = _connector.endColor = PlayerConfig.Instance.ColorB;
        }
    }
}
