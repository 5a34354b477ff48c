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

    [Serializable]
    public abstract class UnityEventBase
    {
        internal List<Delegate> m_Calls = new List<Delegate>();

        internal void Add(Delegate d)
        {
            if (d != null)
            {
                m_Calls.Add(d);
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

        public void Invoke()
        {
            foreach (Delegate d in m_Calls.ToArray())
            {
                ((UnityAction)d)();
            }
        }
    }

    /// <summary>
    /// This stub's UnityEvent&lt;T0&gt; has no AddListener, so only the internal Add can register
    /// listeners, while Unity's offers AddListener and RemoveListener.
    /// </summary>
    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void Invoke(T0 arg0)
        {
            foreach (Delegate d in m_Calls.ToArray())
            {
                ((UnityAction<T0>)d)(arg0);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
    }

    public class AbstractEventData
    {
    }

    public class BaseEventData : AbstractEventData
    {
        private readonly EventSystem _eventSystem;

        public BaseEventData(EventSystem eventSystem)
        {
            _eventSystem = eventSystem;
        }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        public Vector2 position { get; set; }
    }

    public struct RaycastResult
    {
    }

    public class EventSystem : UIBehaviour
    {
        private static EventSystem _current;

        /// <summary>
        /// When none is set, this stub creates an EventSystem on a hidden-scene object and returns
        /// it, whereas Unity returns null until an EventSystem exists.
        /// </summary>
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

        /// <summary>
        /// The empty body leaves raycastResults untouched, unlike Unity, which fills it from the
        /// active raycasters.
        /// </summary>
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
}

namespace UnityEngine
{
    /// <summary>
    /// Only two anchors are defined here; Unity's TextAnchor has nine, from UpperLeft = 0 to
    /// LowerRight = 8.
    /// </summary>
    public enum TextAnchor
    {
        UpperLeft = 0,
        MiddleCenter = 4
    }

    [RequireComponent(typeof(RectTransform))]
    public class CanvasGroup : Behaviour
    {
        private float _alpha = 1f;
        private bool _interactable = true;
        private bool _blocksRaycasts = true;

        public float alpha { get { return _alpha; } set { _alpha = Mathf.Clamp01(value); } }
        public bool interactable { get { return _interactable; } set { _interactable = value; } }
        public bool blocksRaycasts { get { return _blocksRaycasts; } set { _blocksRaycasts = value; } }
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : UIBehaviour
    {
        private Color _color = Color.white;

        public virtual Color color { get { return _color; } set { _color = value; } }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        public virtual void SetNativeSize()
        {
        }
    }

    public class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        private string _text = "";
        private int _fontSize = 14;
        private TextAnchor _alignment = TextAnchor.UpperLeft;
        private float _lineSpacing = 1f;

        public virtual string text { get { return _text; } set { _text = value ?? ""; } }
        public int fontSize { get { return _fontSize; } set { _fontSize = value; } }
        public TextAnchor alignment { get { return _alignment; } set { _alignment = value; } }
        public float lineSpacing { get { return _lineSpacing; } set { _lineSpacing = value; } }
    }

    public class Image : MaskableGraphic
    {
        private Sprite _sprite;
        private Sprite _overrideSprite;
        private float _fillAmount = 1f;

        public Sprite sprite { get { return _sprite; } set { _sprite = value; } }
        public Sprite overrideSprite { get { return _overrideSprite ?? _sprite; } set { _overrideSprite = value; } }
        public float fillAmount { get { return _fillAmount; } set { _fillAmount = Mathf.Clamp01(value); } }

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

    public class Selectable : UIBehaviour
    {
        private bool _interactable = true;

        public bool interactable { get { return _interactable; } set { _interactable = value; } }

        /// <summary>
        /// Only the component's own flag counts here, while Unity's IsInteractable also returns
        /// false when a parent CanvasGroup disallows interaction.
        /// </summary>
        public virtual bool IsInteractable()
        {
            return _interactable;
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
        [Serializable]
        public class ScrollEvent : UnityEvent<float>
        {
        }

        private float _value;
        private ScrollEvent _onValueChanged = new ScrollEvent();

        public float value
        {
            get { return _value; }
            set
            {
                float v = Mathf.Clamp01(value);
                if (v == _value)
                {
                    return;
                }
                _value = v;
                _onValueChanged.Invoke(v);
            }
        }
    }
}
