/*
 * Turns each screen tap into alternating left and right player moves. Taps are ignored while an
 * extend-or-shorten item is in use, the game is paused, the rotator is over, or the pointer is
 * over UI. Each accepted tap also moves the ripple to the touch point, triggers its animation and
 * plays a click sound. The _run flag records which side is next, and RunChangeLeftRight shares it
 * for the ice moves, so both paths continue one alternating sequence.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class InputManager : MonoBehaviour
{
    [SerializeField] GameObject _ripple;
    Animator _rippleAnim;
    readonly int _rippleHash = Animator.StringToHash("ripple");

    bool _run;
    private static InputManager _instance;
    /// <summary>
    /// Finds the scene's InputManager on first access and caches it.
    /// </summary>
    public static InputManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<InputManager>();
            }

            return _instance;
        }
    }

    private void Awake()
    {
        _rippleAnim = _ripple.GetComponent<Animator>();
    }

    void Update()
    {
        if (ItemsManager.Instance.UsingExtendOrShorten)
        {
            return;
        }

        if (GamePlayManager.Instance.Paused || PlayerConfig.Instance.RotatorState == RotatorState.Over || IsPointerOverUiObject())
        {
            return;
        }


        if (Input.GetMouseButtonDown(0))
        {

            _ripple.gameObject.transform.position = GetScreenPosition();
            _rippleAnim.SetTrigger(_rippleHash);
            AudioManager.Instance.PlayButtonClickSound();
            if (!_run)
            {
                PlayerManager.Instance.LeftTouch();
                _run = true;
            }
            else
            {
                PlayerManager.Instance.RightTouch();
                _run = false;
            }
        }
    }

    public void RunChangeLeftRight()
    {
        if (!_run)
        {
            PlayerManager.Instance.LeftTouchForIce();
            _run = true;
        }
        else
        {
            PlayerManager.Instance.RightTouchForIce();
            _run = false;
        }
    }

    static Vector3 GetScreenPosition()
    {
        Vector3 screenPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Z is reset to 0 so the ripple lies on the 2D plane instead of at the camera's z.
        return new Vector3(screenPos.x, screenPos.y, 0);
    }

    bool IsPointerOverUiObject()
    {
        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
        eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
        // Any raycast hit at all counts as over UI, so such taps never move the player.
        return results.Count > 0;
    }
}
