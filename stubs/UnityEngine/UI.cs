// Part of the Unity engine stand-in: UI (Text, Image, Button, Scrollbar), CanvasGroup, UnityEvent and the EventSystem.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    [Serializable]
    public abstract class UnityEventBase
    {
        internal List<Delegate> m_Calls = new List<Delegate>();

        public void RemoveAllListeners()
        {
            m_Calls.Clear();
        }

        public int GetPersistentEventCount()
        {
            return 0;
        }

        // Host side: how many runtime listeners are attached.
        public int ListenerCount
        {
            get { return m_Calls.Count; }
        }

        internal void Add(Delegate d)
        {
            if (d != null)
            {
                m_Calls.Add(d);
            }
        }

        internal void Remove(Delegate d)
        {
            for (int i = m_Calls.Count - 1; i >= 0; i--)
            {
                if (m_Calls[i].Equals(d))
                {
                    m_Calls.RemoveAt(i);
                }
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            Remove(call);
        }

        public void Invoke()
        {
            foreach (Delegate d in m_Calls.ToArray())
            {
                ((UnityAction)d)();
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            Add(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            Remove(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (Delegate d in m_Calls.ToArray())
            {
                ((UnityAction<T0>)d)(arg0);
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call)
        {
            Add(call);
        }

        public void RemoveListener(UnityAction<T0, T1> call)
        {
            Remove(call);
        }

        public void Invoke(T0 arg0, T1 arg1)
        {
            foreach (Delegate d in m_Calls.ToArray())
            {
                ((UnityAction<T0, T1>)d)(arg0, arg1);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive()
        {
            return isActiveAndEnabled;
        }
    }

    public class AbstractEventData
    {
        public bool used { get; private set; }

        public void Use()
        {
            used = true;
        }

        public void Reset()
        {
            used = false;
        }
    }

    public class BaseEventData : AbstractEventData
    {
        private readonly EventSystem _eventSystem;

        public BaseEventData(EventSystem eventSystem)
        {
            _eventSystem = eventSystem;
        }

        public GameObject selectedObject { get; set; }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        public int pointerId { get; set; }
        public int clickCount { get; set; }
        public GameObject pointerEnter { get; set; }
        public GameObject pointerPress { get; set; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
        public float distance;
        public int depth;
        public int sortingOrder;
        public Vector3 worldPosition;
        public Vector2 screenPosition;

        public bool isValid
        {
            get { return gameObject != null; }
        }
    }

    public class EventSystem : UIBehaviour
    {
        private static EventSystem _current;

        public static EventSystem current
        {
            get
            {
                if (_current == null)
                {
                    GameObject go = new GameObject("EventSystem", Runtime.HiddenScene);
                    _current = go.AddComponent<EventSystem>();
                }
                return _current;
            }
            set { _current = value; }
        }

        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected)
        {
            currentSelectedGameObject = selected;
        }

        public bool IsPointerOverGameObject()
        {
            return false;
        }

        public bool IsPointerOverGameObject(int pointerId)
        {
            return false;
        }

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
        }

        internal static void Reset()
        {
            _current = null;
        }
    }

    public interface IEventSystemHandler
    {
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}

namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft = 0,
        UpperCenter = 1,
        UpperRight = 2,
        MiddleLeft = 3,
        MiddleCenter = 4,
        MiddleRight = 5,
        LowerLeft = 6,
        LowerCenter = 7,
        LowerRight = 8
    }

    public enum FontStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldAndItalic = 3
    }

    public class Font : Object
    {
    }

    public enum RenderMode
    {
        ScreenSpaceOverlay = 0,
        ScreenSpaceCamera = 1,
        WorldSpace = 2
    }

    [RequireComponent(typeof(RectTransform))]
    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public int sortingOrder { get; set; }
        public Camera worldCamera { get; set; }
        public float scaleFactor { get; set; }
    }

    [RequireComponent(typeof(RectTransform))]
    public class CanvasGroup : Behaviour
    {
        private float _alpha = 1f;
        private bool _interactable = true;
        private bool _blocksRaycasts = true;
        private bool _ignoreParentGroups;

        public float alpha { get { return _alpha; } set { _alpha = Mathf.Clamp01(value); } }
        public bool interactable { get { return _interactable; } set { _interactable = value; } }
        public bool blocksRaycasts { get { return _blocksRaycasts; } set { _blocksRaycasts = value; } }
        public bool ignoreParentGroups { get { return _ignoreParentGroups; } set { _ignoreParentGroups = value; } }
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : UIBehaviour
    {
        private Color _color = Color.white;
        private bool _raycastTarget = true;

        public virtual Color color { get { return _color; } set { _color = value; } }
        public bool raycastTarget { get { return _raycastTarget; } set { _raycastTarget = value; } }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        public Canvas canvas
        {
            get { return GetComponentInParent<Canvas>(); }
        }

        public virtual Material material { get; set; }

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            Color c = _color;
            c.a = alpha;
            _color = c;
        }

        public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
        {
            _color = useAlpha ? targetColor : new Color(targetColor.r, targetColor.g, targetColor.b, _color.a);
        }

        public virtual void SetAllDirty()
        {
        }

        public virtual void SetNativeSize()
        {
        }
    }

    public class MaskableGraphic : Graphic
    {
        public bool maskable { get; set; }
    }

    public enum HorizontalWrapMode
    {
        Wrap = 0,
        Overflow = 1
    }

    public enum VerticalWrapMode
    {
        Truncate = 0,
        Overflow = 1
    }

    public class Text : MaskableGraphic
    {
        private string _text = "";
        private int _fontSize = 14;
        private TextAnchor _alignment = TextAnchor.UpperLeft;
        private float _lineSpacing = 1f;
        private FontStyle _fontStyle = FontStyle.Normal;
        private bool _supportRichText = true;
        private bool _resizeTextForBestFit;
        private Font _font;

        public virtual string text { get { return _text; } set { _text = value ?? ""; } }
        public int fontSize { get { return _fontSize; } set { _fontSize = value; } }
        public TextAnchor alignment { get { return _alignment; } set { _alignment = value; } }
        public float lineSpacing { get { return _lineSpacing; } set { _lineSpacing = value; } }
        public FontStyle fontStyle { get { return _fontStyle; } set { _fontStyle = value; } }
        public bool supportRichText { get { return _supportRichText; } set { _supportRichText = value; } }
        public bool resizeTextForBestFit { get { return _resizeTextForBestFit; } set { _resizeTextForBestFit = value; } }
        public Font font { get { return _font; } set { _font = value; } }
        public HorizontalWrapMode horizontalOverflow { get; set; }
        public VerticalWrapMode verticalOverflow { get; set; }

        public float preferredWidth
        {
            get { return _text.Length * _fontSize * 0.5f; }
        }

        public float preferredHeight
        {
            get { return _fontSize * _lineSpacing * (1 + _text.Split('\n').Length - 1); }
        }
    }

    public class Image : MaskableGraphic
    {
        public enum Type
        {
            Simple = 0,
            Sliced = 1,
            Tiled = 2,
            Filled = 3
        }

        public enum FillMethod
        {
            Horizontal = 0,
            Vertical = 1,
            Radial90 = 2,
            Radial180 = 3,
            Radial360 = 4
        }

        private Sprite _sprite;
        private Sprite _overrideSprite;
        private float _fillAmount = 1f;
        private Type _type = Type.Simple;
        private FillMethod _fillMethod = FillMethod.Radial360;
        private bool _preserveAspect;
        private bool _fillClockwise = true;
        private int _fillOrigin;

        public Sprite sprite { get { return _sprite; } set { _sprite = value; } }
        public Sprite overrideSprite { get { return _overrideSprite ?? _sprite; } set { _overrideSprite = value; } }
        public float fillAmount { get { return _fillAmount; } set { _fillAmount = Mathf.Clamp01(value); } }
        public Type type { get { return _type; } set { _type = value; } }
        public FillMethod fillMethod { get { return _fillMethod; } set { _fillMethod = value; } }
        public bool preserveAspect { get { return _preserveAspect; } set { _preserveAspect = value; } }
        public bool fillClockwise { get { return _fillClockwise; } set { _fillClockwise = value; } }
        public int fillOrigin { get { return _fillOrigin; } set { _fillOrigin = value; } }

        public override void SetNativeSize()
        {
            Sprite s = overrideSprite;
            RectTransform rt = rectTransform;
            if (s == null || rt == null)
            {
                return;
            }
            Rect r = s.rect;
            rt.anchorMax = rt.anchorMin;
            rt.sizeDelta = new Vector2(r.width, r.height);
        }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }

    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor;
        public Color highlightedColor;
        public Color pressedColor;
        public Color disabledColor;
        public float colorMultiplier;
        public float fadeDuration;
    }

    public class Selectable : UIBehaviour
    {
        private bool _interactable = true;
        private Graphic _targetGraphic;

        public bool interactable { get { return _interactable; } set { _interactable = value; } }
        public Graphic targetGraphic { get { return _targetGraphic; } set { _targetGraphic = value; } }
        public ColorBlock colors { get; set; }

        public Image image
        {
            get { return _targetGraphic as Image; }
            set { _targetGraphic = value; }
        }

        public virtual bool IsInteractable()
        {
            return _interactable;
        }

        public virtual void Select()
        {
            EventSystem.current.SetSelectedGameObject(gameObject);
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        private ButtonClickedEvent _onClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return _onClick; }
            set { _onClick = value; }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled && IsInteractable())
            {
                _onClick.Invoke();
            }
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Scrollbar : Selectable
    {
        public enum Direction
        {
            LeftToRight = 0,
            RightToLeft = 1,
            BottomToTop = 2,
            TopToBottom = 3
        }

        [Serializable]
        public class ScrollEvent : UnityEvent<float>
        {
        }

        private float _value;
        private float _size = 0.2f;
        private int _numberOfSteps;
        private Direction _direction;
        private ScrollEvent _onValueChanged = new ScrollEvent();

        public float value
        {
            get { return _value; }
            set
            {
                float v = Mathf.Clamp01(value);
                if (_numberOfSteps > 1)
                {
                    v = Mathf.Round(v * (_numberOfSteps - 1)) / (_numberOfSteps - 1);
                }
                if (v == _value)
                {
                    return;
                }
                _value = v;
                _onValueChanged.Invoke(v);
            }
        }

        public float size { get { return _size; } set { _size = Mathf.Clamp01(value); } }
        public int numberOfSteps { get { return _numberOfSteps; } set { _numberOfSteps = value; } }
        public Direction direction { get { return _direction; } set { _direction = value; } }
        public ScrollEvent onValueChanged { get { return _onValueChanged; } set { _onValueChanged = value; } }
    }
}
