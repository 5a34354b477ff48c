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
        FreezePositionY = 2
    }

    public class Rigidbody2D : Component
    {
        private float _gravityScale = 1f;
        private Vector2 _velocity;
        private RigidbodyConstraints2D _constraints;
        private bool _simulated = true;

        public float gravityScale { get { return _gravityScale; } set { _gravityScale = value; } }
        public RigidbodyConstraints2D constraints { get { return _constraints; } set { _constraints = value; } }
        public bool simulated { get { return _simulated; } set { _simulated = value; } }

        /// <summary>
        /// In this stub, only gravity and the freeze constraints move the body. There is no mass,
        /// drag or collision response, so bodies pass through each other, while Unity's Rigidbody2D
        /// resolves contacts. Velocity is not public here either, unlike Unity.
        /// </summary>
        internal void Step(float dt)
        {
            if (!_simulated)
            {
                return;
            }
            if (_gravityScale != 0f)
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

    /// <summary>
    /// Size has no public property in this stub, and the box ignores rotation and stays
    /// axis-aligned. Unity's BoxCollider2D exposes size and rotates with its transform.
    /// </summary>
    public class BoxCollider2D : Collider2D
    {
        private Vector2 _size = Vector2.one;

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
        /// <summary>
        /// Only gameObject and transform are offered here, unlike Unity's Collision2D, which also
        /// gives contacts, both colliders and the relative velocity.
        /// </summary>
        internal Collider2D _collider;

        public GameObject gameObject { get { return _collider.gameObject; } }
        public Transform transform { get { return _collider.transform; } }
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
            // This stub tracks enter contacts only and never sends OnTriggerStay2D,
            // OnTriggerExit2D, OnCollisionStay2D or OnCollisionExit2D, all of which Unity sends.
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
                    Collision2D ca = new Collision2D();
                    ca._collider = b;
                    Collision2D cb = new Collision2D();
                    cb._collider = a;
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
            // Edge against edge and box against edge fall through to false, so those pairs never
            // touch in this stub, while Unity detects contacts between them.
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

        public bool enabled { get { return _enabled; } set { _enabled = value; } }
    }

    public class BoxCollider : Collider
    {
        private Vector3 _center = Vector3.zero;
        private Vector3 _size = Vector3.one;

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
        /// <summary>
        /// Only the collider is filled in this stub, unlike Unity's RaycastHit, which also gives
        /// the point, normal and distance.
        /// </summary>
        internal Collider m_Collider;

        public Collider collider { get { return m_Collider; } }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray, out hitInfo, float.PositiveInfinity);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            // This stub ignores the ray's direction. A box counts as hit when the origin's x and y
            // lie inside it, the box with the lowest near z wins, and its distance is that z minus
            // the origin's z. Unity casts along the direction against every 3D collider type.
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
            return true;
        }
    }
}
