/*
 * Keeps a two-point edge collider matched each frame to the local positions of two point
 * transforms, and can spawn a particle effect attached to each point. Start must run before
 * Update, since it finds the child collider and creates the two-entry point array.
 */
using UnityEngine;

public class PlayerCollider : MonoBehaviour {
  #region Public Properties

  public static PlayerCollider Instance {
		get {
			if (_instance == null) {
				// The scene search runs only when no cached instance exists or the cached one has
				// been destroyed.
				_instance = FindObjectOfType<PlayerCollider>();
			}
			return _instance;
		}
	}

	#endregion

    #region Private Fields

    [SerializeField]
    private Transform _pointA = null;

    [SerializeField]
    private Transform _pointB = null;

    [SerializeField]
    private ParticleSystem _aPowerFx = null;

    [SerializeField]
    private ParticleSystem _bPowerFx = null;

    private EdgeCollider2D _edgeCollider = null;
  private Vector2[] _points = null;

  #endregion

  #region Private Properties

  private static PlayerCollider _instance = null;

  #endregion

  #region MonoBehavior Callbacks

  // Start is called before the first frame update
  void Start() {
    _edgeCollider = GetComponentInChildren<EdgeCollider2D>();
    _points = new Vector2[2];
  }

  // Update is called once per frame
  void Update() {
		// An unassigned point keeps its last value, which starts as (0,0).
		if (_pointA != null) {
			_points[0] = _pointA.localPosition;
		}

		if (_pointB != null) {
			_points[1] = _pointB.localPosition;
		}

		if (_edgeCollider != null) {
      _edgeCollider.points = _points;
    }
  }

  #endregion

  #region Public Methods

  public void PlayPowerFx() {
    var aPowerFx = Instantiate(_aPowerFx);
    // Parenting and then resetting the local transform places each effect exactly on its point,
    // and it follows that point afterwards.
    aPowerFx.transform.parent = _pointA;
    aPowerFx.transform.localPosition = Vector3.zero;
    aPowerFx.transform.localRotation = Quaternion.identity;
    aPowerFx.transform.localScale = Vector3.one;

    var bPowerFx = Instantiate(_bPowerFx);
    bPowerFx.transform.parent = _pointB;
    bPowerFx.transform.localPosition = Vector3.zero;
    bPowerFx.transform.localRotation = Quaternion.identity;
    bPowerFx.transform.localScale = Vector3.one;
  }

  #endregion
}
