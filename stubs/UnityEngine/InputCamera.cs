// Part of the Unity engine stand-in: Input (host taps), Touch, Screen and the orthographic Camera.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Ended = 3
    }

    public struct Touch
    {
        private Vector2 _position;
        private TouchPhase _phase;

        internal Touch(Vector2 position, TouchPhase phase)
        {
            _position = position;
            _phase = phase;
        }

        public Vector2 position { get { return _position; } set { _position = value; } }
        public TouchPhase phase { get { return _phase; } set { _phase = value; } }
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

        public static int touchCount
        {
            get { return _touches.Count; }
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

    public static class Screen
    {
        internal static int _width = 1080;
        internal static int _height = 1920;

        public static int width { get { return _width; } }
        public static int height { get { return _height; } }
    }

    public class Camera : Behaviour
    {
        private float _orthographicSize = 5f;
        private float _aspect = -1f;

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

        public float orthographicSize { get { return _orthographicSize; } set { _orthographicSize = value; } }

        public float aspect
        {
            get { return _aspect > 0f ? _aspect : (float)Screen.width / Screen.height; }
            set { _aspect = value; }
        }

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

        public Ray ScreenPointToRay(Vector3 s)
        {
            return new Ray(ScreenToWorldPoint(s), transform.forward);
        }
    }
}
