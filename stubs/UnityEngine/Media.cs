// Part of the Unity engine stand-in: Animator, audio, sprites, renderers and particles; they keep what is set on them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private static readonly Dictionary<int, string> _hashNames = new Dictionary<int, string>();

        [NonSerialized] private Dictionary<int, bool> _bools = new Dictionary<int, bool>();
        [NonSerialized] private Dictionary<int, float> _floats = new Dictionary<int, float>();
        [NonSerialized] private Dictionary<int, int> _ints = new Dictionary<int, int>();
        [NonSerialized] private HashSet<int> _pendingTriggers = new HashSet<int>();
        [NonSerialized] private List<int> _triggerHistory = new List<int>();
        private float _speed = 1f;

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

        public float speed { get { return _speed; } set { _speed = value; } }

        public void SetTrigger(string name)
        {
            SetTrigger(StringToHash(name));
        }

        public void SetTrigger(int id)
        {
            _pendingTriggers.Add(id);
            _triggerHistory.Add(id);
        }

        public void ResetTrigger(string name)
        {
            ResetTrigger(StringToHash(name));
        }

        public void ResetTrigger(int id)
        {
            _pendingTriggers.Remove(id);
        }

        public void SetBool(string name, bool value)
        {
            SetBool(StringToHash(name), value);
        }

        public void SetBool(int id, bool value)
        {
            _bools[id] = value;
        }

        public bool GetBool(string name)
        {
            return GetBool(StringToHash(name));
        }

        public bool GetBool(int id)
        {
            bool v;
            return _bools.TryGetValue(id, out v) && v;
        }

        public void SetFloat(string name, float value)
        {
            SetFloat(StringToHash(name), value);
        }

        public void SetFloat(int id, float value)
        {
            _floats[id] = value;
        }

        public float GetFloat(string name)
        {
            return GetFloat(StringToHash(name));
        }

        public float GetFloat(int id)
        {
            float v;
            return _floats.TryGetValue(id, out v) ? v : 0f;
        }

        public void SetInteger(string name, int value)
        {
            SetInteger(StringToHash(name), value);
        }

        public void SetInteger(int id, int value)
        {
            _ints[id] = value;
        }

        public int GetInteger(string name)
        {
            return GetInteger(StringToHash(name));
        }

        public int GetInteger(int id)
        {
            int v;
            return _ints.TryGetValue(id, out v) ? v : 0;
        }

        public void Play(string stateName)
        {
        }

        public void Rebind()
        {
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

        // Host side: the names of the triggers fired so far, in order.
        public List<string> Triggers
        {
            get
            {
                List<string> names = new List<string>();
                foreach (int t in _triggerHistory)
                {
                    string n;
                    names.Add(_hashNames.TryGetValue(t, out n) ? n : t.ToString());
                }
                return names;
            }
        }
    }

    public class AudioClip : Object
    {
        private float _length;

        public AudioClip()
        {
        }

        public AudioClip(string name, float length = 1f)
        {
            this.name = name;
            _length = length;
        }

        public float length { get { return _length; } }
        public int samples { get { return (int)(_length * 44100); } }
        public int frequency { get { return 44100; } }
        public int channels { get { return 1; } }
    }

    public class AudioSource : Behaviour
    {
        private AudioClip _clip;
        private bool _loop;
        private float _volume = 1f;
        private float _pitch = 1f;
        private bool _mute;
        private bool _playOnAwake = true;
        [NonSerialized] private bool _playing;
        [NonSerialized] private bool _paused;
        [NonSerialized] private int _playCount;
        [NonSerialized] private readonly List<AudioClip> _oneShots = new List<AudioClip>();

        public AudioClip clip { get { return _clip; } set { _clip = value; } }
        public bool loop { get { return _loop; } set { _loop = value; } }
        public float volume { get { return _volume; } set { _volume = Mathf.Clamp01(value); } }
        public float pitch { get { return _pitch; } set { _pitch = value; } }
        public bool mute { get { return _mute; } set { _mute = value; } }
        public bool playOnAwake { get { return _playOnAwake; } set { _playOnAwake = value; } }
        public float time { get; set; }
        public float spatialBlend { get; set; }
        public int priority { get; set; }

        public bool isPlaying
        {
            get { return _playing && !_paused; }
        }

        // Host side: how many times Play() started this source.
        public int PlayCount
        {
            get { return _playCount; }
        }

        // Host side: the clips played with PlayOneShot, in order.
        public List<AudioClip> OneShots
        {
            get { return _oneShots; }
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

        public void Play(ulong delay)
        {
            Play();
        }

        public void PlayDelayed(float delay)
        {
            Play();
        }

        public void PlayOneShot(AudioClip clip)
        {
            PlayOneShot(clip, 1f);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (!enabled || !gameObject.activeInHierarchy)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            _oneShots.Add(clip);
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

        public void UnPause()
        {
            _paused = false;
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

    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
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
        public float pixelsPerUnit { get { return _pixelsPerUnit; } }
        public Texture2D texture { get { return null; } }

        public Rect rect
        {
            get { return new Rect(0f, 0f, _bounds.size.x * _pixelsPerUnit, _bounds.size.y * _pixelsPerUnit); }
        }

        public Vector2 pivot
        {
            get { return rect.size / 2f; }
        }
    }

    public class Material : Object
    {
        public Color color { get; set; }

        public Material()
        {
            color = Color.white;
        }

        public Material(Material source)
        {
            color = source == null ? Color.white : source.color;
        }
    }

    public class Renderer : Component
    {
        private bool _enabled = true;
        private int _sortingOrder;
        private string _sortingLayerName = "Default";
        private Material _material;

        public bool enabled { get { return _enabled; } set { _enabled = value; } }
        public int sortingOrder { get { return _sortingOrder; } set { _sortingOrder = value; } }
        public string sortingLayerName { get { return _sortingLayerName; } set { _sortingLayerName = value; } }

        public Material material
        {
            get
            {
                if (_material == null)
                {
                    _material = new Material();
                }
                return _material;
            }
            set { _material = value; }
        }

        public Material sharedMaterial
        {
            get { return material; }
            set { _material = value; }
        }

        public bool isVisible
        {
            get { return _enabled && gameObject.activeInHierarchy; }
        }

        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }
    }

    public class SpriteRenderer : Renderer
    {
        private Sprite _sprite;
        private Color _color = Color.white;
        private bool _flipX;
        private bool _flipY;

        public Sprite sprite { get { return _sprite; } set { _sprite = value; } }
        public Color color { get { return _color; } set { _color = value; } }
        public bool flipX { get { return _flipX; } set { _flipX = value; } }
        public bool flipY { get { return _flipY; } set { _flipY = value; } }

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
        private float _startWidth = 1f;
        private float _endWidth = 1f;
        private bool _useWorldSpace = true;
        private Vector3[] _positions = { Vector3.zero, new Vector3(0f, 0f, 1f) };

        public Color startColor { get { return _startColor; } set { _startColor = value; } }
        public Color endColor { get { return _endColor; } set { _endColor = value; } }
        public float startWidth { get { return _startWidth; } set { _startWidth = value; } }
        public float endWidth { get { return _endWidth; } set { _endWidth = value; } }
        public float widthMultiplier { get; set; }
        public bool useWorldSpace { get { return _useWorldSpace; } set { _useWorldSpace = value; } }
        public bool loop { get; set; }

        public int positionCount
        {
            get { return _positions.Length; }
            set
            {
                Vector3[] p = new Vector3[Math.Max(0, value)];
                Array.Copy(_positions, p, Math.Min(p.Length, _positions.Length));
                _positions = p;
            }
        }

        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= _positions.Length)
            {
                Debug.LogError("LineRenderer.SetPosition index out of bounds!");
                return;
            }
            _positions[index] = position;
        }

        public Vector3 GetPosition(int index)
        {
            if (index < 0 || index >= _positions.Length)
            {
                return Vector3.zero;
            }
            return _positions[index];
        }

        public void SetPositions(Vector3[] positions)
        {
            for (int i = 0; i < positions.Length && i < _positions.Length; i++)
            {
                _positions[i] = positions[i];
            }
        }

        public int GetPositions(Vector3[] positions)
        {
            int n = Math.Min(positions.Length, _positions.Length);
            Array.Copy(_positions, positions, n);
            return n;
        }
    }

    public class TrailRenderer : Renderer
    {
        private Color _startColor = Color.white;
        private Color _endColor = Color.white;
        private float _time = 5f;
        private float _startWidth = 1f;
        private float _endWidth = 1f;
        private bool _emitting = true;

        public Color startColor { get { return _startColor; } set { _startColor = value; } }
        public Color endColor { get { return _endColor; } set { _endColor = value; } }
        public float time { get { return _time; } set { _time = value; } }
        public float startWidth { get { return _startWidth; } set { _startWidth = value; } }
        public float endWidth { get { return _endWidth; } set { _endWidth = value; } }
        public bool emitting { get { return _emitting; } set { _emitting = value; } }

        public void Clear()
        {
        }
    }

    public class ParticleSystem : Component
    {
        private bool _playOnAwake = true;
        private bool _loop = true;
        private float _duration = 5f;
        private MinMaxGradient _startColor = new MinMaxGradient(Color.white);
        private float _simulationSpeed = 1f;
        [NonSerialized] private bool _playing;
        [NonSerialized] private bool _paused;

        public bool isPlaying { get { return _playing && !_paused; } }
        public bool isPaused { get { return _paused; } }
        public bool isStopped { get { return !_playing; } }
        public bool isEmitting { get { return _playing && !_paused; } }

        public MainModule main
        {
            get { return new MainModule(this); }
        }

        public void Play()
        {
            Play(true);
        }

        public void Play(bool withChildren)
        {
            _playing = true;
            _paused = false;
            if (withChildren)
            {
                ForChildren(p => p.Play(false));
            }
        }

        public void Stop()
        {
            Stop(true);
        }

        public void Stop(bool withChildren)
        {
            _playing = false;
            _paused = false;
            if (withChildren)
            {
                ForChildren(p => p.Stop(false));
            }
        }

        public void Pause()
        {
            Pause(true);
        }

        public void Pause(bool withChildren)
        {
            if (_playing)
            {
                _paused = true;
            }
            if (withChildren)
            {
                ForChildren(p => p.Pause(false));
            }
        }

        public void Clear()
        {
        }

        public void Clear(bool withChildren)
        {
        }

        public void Emit(int count)
        {
        }

        public void Simulate(float t)
        {
        }

        private void ForChildren(Action<ParticleSystem> action)
        {
            foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true))
            {
                if (!ReferenceEquals(p, this))
                {
                    action(p);
                }
            }
        }

        internal override void EngineEnable()
        {
            if (_playOnAwake)
            {
                _playing = true;
                _paused = false;
            }
        }

        internal override void EngineDisable()
        {
            _playing = false;
            _paused = false;
        }

        public struct MainModule
        {
            private readonly ParticleSystem _owner;

            internal MainModule(ParticleSystem owner)
            {
                _owner = owner;
            }

            public bool playOnAwake { get { return _owner._playOnAwake; } set { _owner._playOnAwake = value; } }
            public bool loop { get { return _owner._loop; } set { _owner._loop = value; } }
            public float duration { get { return _owner._duration; } set { _owner._duration = value; } }
            public MinMaxGradient startColor { get { return _owner._startColor; } set { _owner._startColor = value; } }
            public float simulationSpeed { get { return _owner._simulationSpeed; } set { _owner._simulationSpeed = value; } }
        }

        public struct MinMaxGradient
        {
            private Color _color;

            public MinMaxGradient(Color color)
            {
                _color = color;
            }

            public Color color { get { return _color; } set { _color = value; } }

            public static implicit operator MinMaxGradient(Color color)
            {
                return new MinMaxGradient(color);
            }
        }
    }
}
