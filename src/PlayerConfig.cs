/*
 * Holds inspector-set values (a distance, five speed values, two sprite renderers with their
 * colors, and a rotator state) and exposes them through a lazily found singleton. On Start it
 * records the starting distance and applies the saved skin to both sprites.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerConfig : MonoBehaviour
{
    [SerializeField]
    private float _distance;

    [SerializeField]
    private float _speedPeriod1Period1;

    [SerializeField]
    private float _speedPeriod1Period2;

    [SerializeField]
    private float _speedPeriod1Period3;

    [SerializeField]
    private float _speedPeriod1Period4;

    [SerializeField]
    private float _speedPeriod1Period5;

    [SerializeField]
    private SpriteRenderer _spriteA;
    [SerializeField]
    private SpriteRenderer _spriteB;
    [SerializeField]
    private Color _colorA;
    [SerializeField]
    private Color _colorB;

    [SerializeField]
    private RotatorState _rotatorState;

    private static PlayerConfig _playerConfig;
    private float _cacheDistance;

    private int _skin;

    public Sprite[] spriteASkins;
    public Sprite[] spriteBSkins;

    void Start()
    {
        // Copied on Start, so CacheDistance keeps the value Distance had then, even after later
        // writes through its setter.
        _cacheDistance = _distance;
        SetupForSkin();
      
    }

    void SetupForSkin()
    {
        // The saved skin index must be valid in both skin arrays. For example, with three entries
        // each, indexes 0 to 2 work and 3 throws IndexOutOfRangeException.
        _skin = PlayerPrefsManager.Instance.GetSkin;
        _spriteA.sprite = spriteASkins[_skin];
        _spriteB.sprite = spriteBSkins[_skin];

        _spriteA.sortingOrder = 1;
        _spriteB.sortingOrder = 1;
    }

    void SetupForChild()
    {
        // Applies the same skin index to the first child of each sprite, which must exist and
        // carry a SpriteRenderer.
        _spriteA.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = spriteASkins[_skin];
        _spriteB.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = spriteBSkins[_skin];
    }

    public static PlayerConfig Instance
    {
        get
        {
            // Unity's == null is also true for a destroyed component, so after a scene change the
            // next access searches again. It stays null when no active PlayerConfig exists.
            if (_playerConfig == null)
            {
                _playerConfig = FindObjectOfType<PlayerConfig>();
            }
            return _playerConfig;
        }
    }

    public float Distance { get => _distance; set => _distance = value; }
    public float CacheDistance => _cacheDistance;
    public float SpeedPeriod1 => _speedPeriod1Period1;
    public float SpeedPeriod2 => _speedPeriod1Period2;
    public float SpeedPeriod3 => _speedPeriod1Period3;
    public float SpeedPeriod4 => _speedPeriod1Period4;
    public float SpeedPeriod5 => _speedPeriod1Period5;
    public Color ColorA => _colorA;
    public Color ColorB => _colorB;
    public SpriteRenderer SpriteA => _spriteA;
    public SpriteRenderer SpriteB => _spriteB;
    public RotatorState RotatorState { get => _rotatorState; set => _rotatorState = value; }
}
