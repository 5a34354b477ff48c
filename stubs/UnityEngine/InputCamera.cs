// Part of the Unity engine stand-in: Input (host taps), Touch, Screen and the orthographic Camera.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public struct Touch
    {
        private Vector2 _position;
        private Vector2 _deltaPosition;
        private TouchPhase _phase;
        private int _fingerId;
        private int _tapCount;

        internal Touch(Vector2 position, TouchPhase phase)
        {
            _position = position;
            _deltaPosition = Vector2.zero;
            _phase = phase;
            _fingerId = 0;
            _tapCount = 1;
        }

        public Vector2 position { get { return _position; } set { _position = value; } }
        public Vector2 deltaPosition { get { return _deltaPosition; } set { _deltaPosition = value; } }
        public TouchPhase phase { get { return _phase; } set { _phase = value; } }
        public int fingerId { get { return _fingerId; } set { _fingerId = value; } }
        public int tapCount { get { return _tapCount; } set { _tapCount = value; } }
    }

    public static class Input
    {
        private static Vector2? _pendingTap;
        private static bool _tapThisFrame;
        private static Vector3 _mousePosition;
        private static readonly List<Touch> _touches = new List<Touch>();

        public static Vector3 mousePosition
        {
            get { return _mousePosition; }
        }

        public static bool touchSupported
        {
            get { return true; }
        }

        public static bool multiTouchEnabled { get; set; }

        public static int touchCount
        {
            get { return _touches.Count; }
        }

        public static Touch[] touches
        {
            get { return _touches.ToArray(); }
        }

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= _touches.Count)
            {
                throw new ArgumentException("Index out of bounds.");
            }
            return _touches[index];
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && _tapThisFrame;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && _tapThisFrame;
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && _tapThisFrame;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return false;
        }

        public static bool GetKey(KeyCode key)
        {
            return false;
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return false;
        }

        public static float GetAxis(string axisName)
        {
            return 0f;
        }

        internal static void Tap(Vector2 point)
        {
            _pendingTap = point;
        }

        internal static void BeginFrame()
        {
            _touches.Clear();
            _tapThisFrame = false;
            if (_pendingTap.HasValue)
            {
                Vector2 p = _pendingTap.Value;
                _pendingTap = null;
                _tapThisFrame = true;
                _mousePosition = new Vector3(p.x, p.y, 0f);
                _touches.Add(new Touch(p, TouchPhase.Ended));
            }
        }

        internal static void EndFrame()
        {
            _touches.Clear();
            _tapThisFrame = false;
        }

        internal static void Reset()
        {
            _pendingTap = null;
            _tapThisFrame = false;
            _mousePosition = Vector3.zero;
            _touches.Clear();
        }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        Space = 32,
        Return = 13
    }

    public enum ScreenOrientation
    {
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        LandscapeRight = 4,
        AutoRotation = 5
    }

    public static class Screen
    {
        internal static int _width = 1080;
        internal static int _height = 1920;

        public static int width { get { return _width; } }
        public static int height { get { return _height; } }
        public static float dpi { get { return 420f; } }
        public static ScreenOrientation orientation { get; set; }
        public static int sleepTimeout { get; set; }
        public static bool fullScreen { get; set; }

        public static Rect safeArea
        {
            get { return new Rect(0f, 0f, _width, _height); }
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public enum CameraClearFlags
    {
        Skybox = 1,
        SolidColor = 2,
        Depth = 3,
        Nothing = 4
    }

    public class Camera : Behaviour
    {
        private bool _orthographic = true;
        private float _orthographicSize = 5f;
        private float _aspect = -1f;
        private Color _backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
        private float _fieldOfView = 60f;
        private float _nearClipPlane = 0.3f;
        private float _farClipPlane = 1000f;
        private CameraClearFlags _clearFlags = CameraClearFlags.Skybox;
        private float _depth;

        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (Object o in Runtime.FindObjects(typeof(Camera)))
                {
                    Camera c = (Camera)o;
                    if (!c.enabled)
                    {
                        continue;
                    }
                    if (c.CompareTag("MainCamera"))
                    {
                        return c;
                    }
                    if (first == null)
                    {
                        first = c;
                    }
                }
                return first;
            }
        }

        public bool orthographic { get { return _orthographic; } set { _orthographic = value; } }
        public float orthographicSize { get { return _orthographicSize; } set { _orthographicSize = value; } }
        public Color backgroundColor { get { return _backgroundColor; } set { _backgroundColor = value; } }
        public float fieldOfView { get { return _fieldOfView; } set { _fieldOfView = value; } }
        public float nearClipPlane { get { return _nearClipPlane; } set { _nearClipPlane = value; } }
        public float farClipPlane { get { return _farClipPlane; } set { _farClipPlane = value; } }
        public CameraClearFlags clearFlags { get { return _clearFlags; } set { _clearFlags = value; } }
        public float depth { get { return _depth; } set { _depth = value; } }

        public float aspect
        {
            get { return _aspect > 0f ? _aspect : (float)Screen.width / Screen.height; }
            set { _aspect = value; }
        }

        public void ResetAspect()
        {
            _aspect = -1f;
        }

        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            Vector3 pos = transform.position;
            float x = pos.x + (s.x / Screen.width - 0.5f) * 2f * _orthographicSize * aspect;
            float y = pos.y + (s.y / Screen.height - 0.5f) * 2f * _orthographicSize;
            return new Vector3(x, y, s.z + pos.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 pos = transform.position;
            float sx = ((w.x - pos.x) / (2f * _orthographicSize * aspect) + 0.5f) * Screen.width;
            float sy = ((w.y - pos.y) / (2f * _orthographicSize) + 0.5f) * Screen.height;
            return new Vector3(sx, sy, w.z - pos.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            return ScreenToWorldPoint(new Vector3(v.x * Screen.width, v.y * Screen.height, v.z));
        }

        public Vector3 WorldToViewportPoint(Vector3 w)
        {
            Vector3 s = WorldToScreenPoint(w);
            return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 s)
        {
            return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
        }

        public Vector3 ViewportToScreenPoint(Vector3 v)
        {
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        public Ray ScreenPointToRay(Vector3 s)
        {
            return new Ray(ScreenToWorldPoint(s), transform.forward);
        }
    }
}
