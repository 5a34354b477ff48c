// Part of the Unity engine stand-in: Animator, audio, sprites, renderers and particles; they keep what is set on them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private static readonly Dictionary<int, string> _hashNames = new Dictionary<int, string>();

        [NonSerialized] private Dictionary<int, bool> _bools = new Dictionary<int, bool>();
        [NonSerialized] private HashSet<int> _pendingTriggers = new HashSet<int>();
        [NonSerialized] private List<int> _triggerHistory = new List<int>();

        public static int StringToHash(string name)
        {
            unchecked
            {
                uint h = 2166136261;
                foreach (char c in name ?? "")
                {
                    h ^= c;
                    h *= 16777619;
                }
                int hash = (int)h;
                lock (_hashNames)
                {
                    _hashNames[hash] = name;
                }
                return hash;
            }
        }

        public void SetTrigger(int id)
        {
            _pendingTriggers.Add(id);
            _triggerHistory.Add(id);
        }

        public void SetBool(string name, bool value)
        {
            SetBool(StringToHash(name), value);
        }

        public void SetBool(int id, bool value)
        {
            _bools[id] = value;
        }

        // Host side: whether the game ever fired this trigger on this animator.
        public bool WasTriggered(string name)
        {
            return _triggerHistory.Contains(StringToHash(name));
        }

        // Host side: how many times the game fired this trigger on this animator.
        public int TriggerCount(string name)
        {
            int id = StringToHash(name);
            int n = 0;
            foreach (int t in _triggerHistory)
            {
                if (t == id)
                {
                    n++;
                }
            }
            return n;
        }
    }

    public class AudioClip : Object
    {
        public AudioClip()
        {
        }

        /// <summary>
        /// The length argument is ignored, and this stub keeps no clip length, while a Unity
        /// AudioClip reports its length.
        /// </summary>
        public AudioClip(string name, float length = 1f)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        private AudioClip _clip;
        private bool _loop;
        private float _volume = 1f;
        private bool _playOnAwake = true;
        [NonSerialized] private bool _playing;
        [NonSerialized] private bool _paused;
        [NonSerialized] private int _playCount;

        public AudioClip clip { get { return _clip; } set { _clip = value; } }
        public bool loop { get { return _loop; } set { _loop = value; } }
        public float volume { get { return _volume; } set { _volume = Mathf.Clamp01(value); } }
        public bool playOnAwake { get { return _playOnAwake; } set { _playOnAwake = value; } }

        public bool isPlaying
        {
            get { return _playing && !_paused; }
        }

        public void Play()
        {
            if (!enabled || !gameObject.activeInHierarchy)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            _playing = true;
            _paused = false;
            _playCount++;
        }

        public void Stop()
        {
            _playing = false;
            _paused = false;
        }

        public void Pause()
        {
            if (_playing)
            {
                _paused = true;
            }
        }

        internal override void EngineEnable()
        {
            if (_playOnAwake && _clip != null)
            {
                _playing = true;
                _paused = false;
                _playCount++;
            }
        }

        internal override void EngineDisable()
        {
            _playing = false;
            _paused = false;
        }
    }

    public class Sprite : Object
    {
        /// <summary>
        /// Bounds stay one unit square and pixels per unit stay 100, so rect is always 100 by 100
        /// in this stub; Unity takes both from the sprite's texture and settings.
        /// </summary>
        private Bounds _bounds = new Bounds(Vector3.zero, new Vector3(1f, 1f, 0f));
        private float _pixelsPerUnit = 100f;

        public Sprite()
        {
        }

        public Sprite(string name)
        {
            this.name = name;
        }

        public Bounds bounds { get { return _bounds; } }

        public Rect rect
        {
            get { return new Rect(0f, 0f, _bounds.size.x * _pixelsPerUnit, _bounds.size.y * _pixelsPerUnit); }
        }
    }

    public class Renderer : Component
    {
        private bool _enabled = true;
        private int _sortingOrder;

        public bool enabled { get { return _enabled; } set { _enabled = value; } }
        public int sortingOrder { get { return _sortingOrder; } set { _sortingOrder = value; } }

        public virtual Bounds bounds
        {
            // A plain Renderer reports a zero-size box at its position in this stub, unlike Unity,
            // which gives the world bounds of what it draws.
            get { return new Bounds(transform.position, Vector3.zero); }
        }
    }

    public class SpriteRenderer : Renderer
    {
        private Sprite _sprite;
        private Color _color = Color.white;

        public Sprite sprite { get { return _sprite; } set { _sprite = value; } }
        public Color color { get { return _color; } set { _color = value; } }

        public override Bounds bounds
        {
            get
            {
                Vector3 size = _sprite == null ? Vector3.zero : _sprite.bounds.size;
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0f));
            }
        }
    }

    public class LineRenderer : Renderer
    {
        private Color _startColor = Color.white;
        private Color _endColor = Color.white;
        private Vector3[] _positions = { Vector3.zero, new Vector3(0f, 0f, 1f) };

        public Color startColor { get { return _startColor; } set { _startColor = value; } }
        public Color endColor { get { return _endColor; } set { _endColor = value; } }

        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= _positions.Length)
            {
                Debug.LogError("LineRenderer.SetPosition index out of bounds!");
                return;
            }
            _positions[index] = position;
        }
    }

    public class TrailRenderer : Renderer
    {
        private Color _startColor = Color.white;

        public Color startColor { get { return _startColor; } set { _startColor = value; } }
    }

    /// <summary>
    /// This class is empty in this stub, so Unity's ParticleSystem members such as Play and Stop do
    /// not exist here.
    /// </summary>
    public class ParticleSystem : Component
    {
    }
}
