// Part of the Unity engine stand-in: plain 2D physics (falling bodies, enter contacts) and a 3D box raycast.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionX = 1,
        FreezePositionY = 2,
        FreezePosition = 3,
        FreezeRotation = 4,
        FreezeAll = 7
    }

    public enum RigidbodyType2D
    {
        Dynamic = 0,
        Kinematic = 1,
        Static = 2
    }

    public enum ForceMode2D
    {
        Force = 0,
        Impulse = 1
    }

    public class Rigidbody2D : Component
    {
        private float _gravityScale = 1f;
        private Vector2 _velocity;
        private float _angularVelocity;
        private RigidbodyConstraints2D _constraints;
        private RigidbodyType2D _bodyType;
        private bool _simulated = true;
        private float _mass = 1f;

        public float gravityScale { get { return _gravityScale; } set { _gravityScale = value; } }
        public Vector2 velocity { get { return _velocity; } set { _velocity = value; } }
        public float angularVelocity { get { return _angularVelocity; } set { _angularVelocity = value; } }
        public RigidbodyConstraints2D constraints { get { return _constraints; } set { _constraints = value; } }
        public RigidbodyType2D bodyType { get { return _bodyType; } set { _bodyType = value; } }
        public bool simulated { get { return _simulated; } set { _simulated = value; } }
        public float mass { get { return _mass; } set { _mass = value; } }

        public bool isKinematic
        {
            get { return _bodyType == RigidbodyType2D.Kinematic; }
            set { _bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        }

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        public void MovePosition(Vector2 p)
        {
            position = p;
        }

        public void AddForce(Vector2 force)
        {
            AddForce(force, ForceMode2D.Force);
        }

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            if (_bodyType != RigidbodyType2D.Dynamic)
            {
                return;
            }
            float m = _mass > 0f ? _mass : 1f;
            _velocity += mode == ForceMode2D.Impulse ? force / m : force / m * Time.deltaTime;
        }

        internal void Step(float dt)
        {
            if (!_simulated || _bodyType == RigidbodyType2D.Static)
            {
                return;
            }
            if (_bodyType == RigidbodyType2D.Dynamic && _gravityScale != 0f)
            {
                _velocity.y += Physics2D.gravity.y * _gravityScale * dt;
                _velocity.x += Physics2D.gravity.x * _gravityScale * dt;
            }
            if ((_constraints & RigidbodyConstraints2D.FreezePositionX) != 0)
            {
                _velocity.x = 0f;
            }
            if ((_constraints & RigidbodyConstraints2D.FreezePositionY) != 0)
            {
                _velocity.y = 0f;
            }
            if (_velocity.x != 0f || _velocity.y != 0f)
            {
                Vector3 p = transform.position;
                transform.position = new Vector3(p.x + _velocity.x * dt, p.y + _velocity.y * dt, p.z);
            }
            if (_angularVelocity != 0f && (_constraints & RigidbodyConstraints2D.FreezeRotation) == 0)
            {
                transform.Rotate(Vector3.forward, _angularVelocity * dt, Space.World);
            }
        }
    }

    public class Collider2D : Behaviour
    {
        private bool _isTrigger;
        private Vector2 _offset;

        public bool isTrigger { get { return _isTrigger; } set { _isTrigger = value; } }
        public Vector2 offset { get { return _offset; } set { _offset = value; } }

        public Rigidbody2D attachedRigidbody
        {
            get
            {
                Transform t = transform;
                while (t != null)
                {
                    Rigidbody2D rb = t.GetComponent<Rigidbody2D>();
                    if (rb != null)
                    {
                        return rb;
                    }
                    t = t._parent;
                }
                return null;
            }
        }

        public Bounds bounds
        {
            get
            {
                Vector3 c = transform.TransformPoint(_offset);
                return new Bounds(c, Vector3.zero);
            }
        }

        public bool IsTouching(Collider2D other)
        {
            return Physics2D.Overlaps(this, other);
        }

        public bool OverlapPoint(Vector2 point)
        {
            return Physics2D.OverlapsPoint(this, point);
        }
    }

    public class CircleCollider2D : Collider2D
    {
        private float _radius = 0.5f;

        public float radius { get { return _radius; } set { _radius = value; } }

        internal Vector2 WorldCenter
        {
            get { return transform.TransformPoint(offset); }
        }

        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return _radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        private Vector2 _size = Vector2.one;

        public Vector2 size { get { return _size; } set { _size = value; } }

        internal Vector2 WorldMin
        {
            get
            {
                Vector3 c = transform.TransformPoint(offset);
                Vector3 s = transform.lossyScale;
                return new Vector2(c.x - Math.Abs(_size.x * s.x) / 2f, c.y - Math.Abs(_size.y * s.y) / 2f);
            }
        }

        internal Vector2 WorldMax
        {
            get
            {
                Vector3 c = transform.TransformPoint(offset);
                Vector3 s = transform.lossyScale;
                return new Vector2(c.x + Math.Abs(_size.x * s.x) / 2f, c.y + Math.Abs(_size.y * s.y) / 2f);
            }
        }
    }

    public class EdgeCollider2D : Collider2D
    {
        private Vector2[] _points = { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f) };
        private float _edgeRadius;

        public Vector2[] points
        {
            get { return (Vector2[])_points.Clone(); }
            set { _points = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
        }

        public int pointCount
        {
            get { return _points.Length; }
        }

        public int edgeCount
        {
            get { return Math.Max(0, _points.Length - 1); }
        }

        public float edgeRadius { get { return _edgeRadius; } set { _edgeRadius = value; } }

        internal Vector2[] WorldPoints
        {
            get
            {
                Vector2[] w = new Vector2[_points.Length];
                for (int i = 0; i < _points.Length; i++)
                {
                    w[i] = transform.TransformPoint(_points[i] + offset);
                }
                return w;
            }
        }
    }

    public class Collision2D
    {
        internal Collider2D _collider;
        internal Collider2D _otherCollider;
        internal Vector2 _relativeVelocity;

        public Collider2D collider { get { return _collider; } }
        public Collider2D otherCollider { get { return _otherCollider; } }
        public Rigidbody2D rigidbody { get { return _collider.attachedRigidbody; } }
        public Rigidbody2D otherRigidbody { get { return _otherCollider.attachedRigidbody; } }
        public GameObject gameObject { get { return _collider.gameObject; } }
        public Transform transform { get { return _collider.transform; } }
        public Vector2 relativeVelocity { get { return _relativeVelocity; } }
        public bool enabled { get { return true; } }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);

        private static HashSet<long> _touching = new HashSet<long>();

        internal static void Reset()
        {
            gravity = new Vector2(0f, -9.81f);
            _touching = new HashSet<long>();
        }

        internal static void Step(float dt)
        {
            List<Rigidbody2D> bodies = new List<Rigidbody2D>();
            List<Collider2D> colliders = new List<Collider2D>();
            foreach (Component c in Runtime.LiveComponents())
            {
                if (c._destroyed || !Runtime.IsLive(c._gameObject) || !c._gameObject.activeInHierarchy)
                {
                    continue;
                }
                Rigidbody2D rb = c as Rigidbody2D;
                if (rb != null)
                {
                    bodies.Add(rb);
                    continue;
                }
                Collider2D col = c as Collider2D;
                if (col != null && col.enabled)
                {
                    colliders.Add(col);
                }
            }
            foreach (Rigidbody2D rb in bodies)
            {
                if (!rb._destroyed)
                {
                    rb.Step(dt);
                }
            }
            Dictionary<Collider2D, Rigidbody2D> attached = new Dictionary<Collider2D, Rigidbody2D>();
            foreach (Collider2D col in colliders)
            {
                Rigidbody2D rb = col.attachedRigidbody;
                attached[col] = rb != null && rb.simulated ? rb : null;
            }
            HashSet<long> now = new HashSet<long>();
            List<KeyValuePair<Collider2D, Collider2D>> entered = new List<KeyValuePair<Collider2D, Collider2D>>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i];
                    Collider2D b = colliders[j];
                    Rigidbody2D ra = attached[a];
                    Rigidbody2D rb = attached[b];
                    if (ra == null && rb == null)
                    {
                        continue;
                    }
                    if (ReferenceEquals(ra, rb))
                    {
                        continue;
                    }
                    if (!Overlaps(a, b))
                    {
                        continue;
                    }
                    long key = Key(a, b);
                    now.Add(key);
                    if (!_touching.Contains(key))
                    {
                        entered.Add(new KeyValuePair<Collider2D, Collider2D>(a, b));
                    }
                }
            }
            _touching = now;
            foreach (KeyValuePair<Collider2D, Collider2D> p in entered)
            {
                Collider2D a = p.Key;
                Collider2D b = p.Value;
                if (a._destroyed || b._destroyed || !a.enabled || !b.enabled || !a._gameObject.activeInHierarchy || !b._gameObject.activeInHierarchy)
                {
                    continue;
                }
                if (a.isTrigger || b.isTrigger)
                {
                    Send(a, "OnTriggerEnter2D", b);
                    Send(b, "OnTriggerEnter2D", a);
                }
                else
                {
                    Vector2 va = attached[a] != null ? attached[a].velocity : Vector2.zero;
                    Vector2 vb = attached[b] != null ? attached[b].velocity : Vector2.zero;
                    Collision2D ca = new Collision2D();
                    ca._collider = b;
                    ca._otherCollider = a;
                    ca._relativeVelocity = vb - va;
                    Collision2D cb = new Collision2D();
                    cb._collider = a;
                    cb._otherCollider = b;
                    cb._relativeVelocity = va - vb;
                    Send(a, "OnCollisionEnter2D", ca);
                    Send(b, "OnCollisionEnter2D", cb);
                }
            }
        }

        private static void Send(Collider2D self, string message, object arg)
        {
            if (self._destroyed || self._gameObject._destroyed)
            {
                return;
            }
            GameObject go = self._gameObject;
            Runtime.SendToObject(go, message, arg);
            Rigidbody2D rb = self.attachedRigidbody;
            if (rb != null && !ReferenceEquals(rb._gameObject, go) && !rb._destroyed)
            {
                Runtime.SendToObject(rb._gameObject, message, arg);
            }
        }

        private static long Key(Collider2D a, Collider2D b)
        {
            long x = a.GetInstanceID();
            long y = b.GetInstanceID();
            if (x > y)
            {
                long t = x;
                x = y;
                y = t;
            }
            return (x << 32) | (y & 0xffffffffL);
        }

        internal static bool Overlaps(Collider2D a, Collider2D b)
        {
            CircleCollider2D ca = a as CircleCollider2D;
            CircleCollider2D cb = b as CircleCollider2D;
            EdgeCollider2D ea = a as EdgeCollider2D;
            EdgeCollider2D eb = b as EdgeCollider2D;
            BoxCollider2D ba = a as BoxCollider2D;
            BoxCollider2D bb = b as BoxCollider2D;
            if (ca != null && cb != null)
            {
                float r = ca.WorldRadius + cb.WorldRadius;
                return (ca.WorldCenter - cb.WorldCenter).sqrMagnitude <= r * r;
            }
            if (ca != null && eb != null)
            {
                return CircleEdge(ca, eb);
            }
            if (cb != null && ea != null)
            {
                return CircleEdge(cb, ea);
            }
            if (ca != null && bb != null)
            {
                return CircleBox(ca, bb);
            }
            if (cb != null && ba != null)
            {
                return CircleBox(cb, ba);
            }
            if (ba != null && bb != null)
            {
                Vector2 amin = ba.WorldMin, amax = ba.WorldMax, bmin = bb.WorldMin, bmax = bb.WorldMax;
                return amin.x <= bmax.x && amax.x >= bmin.x && amin.y <= bmax.y && amax.y >= bmin.y;
            }
            return false;
        }

        internal static bool OverlapsPoint(Collider2D c, Vector2 p)
        {
            CircleCollider2D cc = c as CircleCollider2D;
            if (cc != null)
            {
                return (cc.WorldCenter - p).sqrMagnitude <= cc.WorldRadius * cc.WorldRadius;
            }
            BoxCollider2D bc = c as BoxCollider2D;
            if (bc != null)
            {
                Vector2 min = bc.WorldMin, max = bc.WorldMax;
                return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y;
            }
            return false;
        }

        private static bool CircleEdge(CircleCollider2D c, EdgeCollider2D e)
        {
            Vector2 center = c.WorldCenter;
            float r = c.WorldRadius + e.edgeRadius;
            Vector2[] pts = e.WorldPoints;
            if (pts.Length == 1)
            {
                return (pts[0] - center).sqrMagnitude <= r * r;
            }
            for (int i = 0; i + 1 < pts.Length; i++)
            {
                if (SegmentDistanceSq(center, pts[i], pts[i + 1]) <= r * r)
                {
                    return true;
                }
            }
            return false;
        }

        private static bool CircleBox(CircleCollider2D c, BoxCollider2D b)
        {
            Vector2 center = c.WorldCenter;
            Vector2 min = b.WorldMin, max = b.WorldMax;
            Vector2 nearest = new Vector2(Mathf.Clamp(center.x, min.x, max.x), Mathf.Clamp(center.y, min.y, max.y));
            float r = c.WorldRadius;
            return (nearest - center).sqrMagnitude <= r * r;
        }

        private static float SegmentDistanceSq(Vector2 p, Vector2 a, Vector2 b)
        {
            Vector2 ab = b - a;
            float len = ab.sqrMagnitude;
            float t = len > 0f ? Mathf.Clamp01(Vector2.Dot(p - a, ab) / len) : 0f;
            Vector2 q = a + ab * t;
            return (p - q).sqrMagnitude;
        }
    }

    public class Collider : Component
    {
        private bool _enabled = true;
        private bool _isTrigger;

        public bool enabled { get { return _enabled; } set { _enabled = value; } }
        public bool isTrigger { get { return _isTrigger; } set { _isTrigger = value; } }
    }

    public class BoxCollider : Collider
    {
        private Vector3 _center = Vector3.zero;
        private Vector3 _size = Vector3.one;

        public Vector3 center { get { return _center; } set { _center = value; } }
        public Vector3 size { get { return _size; } set { _size = value; } }

        internal Bounds WorldBounds
        {
            get
            {
                Vector3 c = transform.TransformPoint(_center);
                Vector3 s = transform.lossyScale;
                return new Bounds(c, new Vector3(Math.Abs(_size.x * s.x), Math.Abs(_size.y * s.y), Math.Abs(_size.z * s.z)));
            }
        }
    }

    public struct RaycastHit
    {
        internal Collider m_Collider;
        internal Vector3 m_Point;
        internal float m_Distance;

        public Collider collider { get { return m_Collider; } }
        public Transform transform { get { return m_Collider == null ? null : m_Collider.transform; } }
        public Vector3 point { get { return m_Point; } }
        public float distance { get { return m_Distance; } }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray, out hitInfo, float.PositiveInfinity);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            BoxCollider best = null;
            float bestZ = float.PositiveInfinity;
            Vector3 o = ray.origin;
            foreach (Component c in Runtime.LiveComponents())
            {
                BoxCollider box = c as BoxCollider;
                if (box == null || box._destroyed || !box.enabled || !Runtime.IsLive(box._gameObject) || !box._gameObject.activeInHierarchy)
                {
                    continue;
                }
                Bounds b = box.WorldBounds;
                if (o.x < b.min.x || o.x > b.max.x || o.y < b.min.y || o.y > b.max.y)
                {
                    continue;
                }
                float z = b.min.z;
                if (z < bestZ)
                {
                    bestZ = z;
                    best = box;
                }
            }
            if (best == null)
            {
                return false;
            }
            float distance = Math.Max(0f, bestZ - o.z);
            if (distance > maxDistance)
            {
                return false;
            }
            hitInfo.m_Collider = best;
            hitInfo.m_Distance = distance;
            hitInfo.m_Point = new Vector3(o.x, o.y, Math.Max(o.z, bestZ));
            return true;
        }
    }
}
