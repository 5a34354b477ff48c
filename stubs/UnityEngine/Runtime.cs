// Part of the Unity engine stand-in: the object registry, messages, component life cycle, destroy and instantiate.
#pragma warning disable SYSLIB0050 // Unity's [NonSerialized]/[Serializable] rules are read from these flags
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Keeps the engine's world in static lists: the registered GameObjects and components,
    /// components waiting for Awake while Building is set, delayed destroys, running coroutines and
    /// pending invokes. Components receive Awake and OnEnable through Activate when they are
    /// created, activated or enabled, and lose OnEnable through Deactivate; while Building is set
    /// they are queued until RunPendingAwakes runs. Messages are found by reflection, cached per
    /// type, and called by name from RunStarts and RunMessage, and an IEnumerator returned by such
    /// a call is started as a coroutine that RunCoroutines steps. Destroy requests are queued for
    /// RunDestroys, Instantiate clones a hierarchy before copying fields so references inside it
    /// point to the clones, and ResetAll flags every object destroyed and clears the queues.
    /// </summary>
    internal static class Runtime
    {
        internal const int KeptScene = -1;
        internal const int AssetScene = -2;
        internal const int HiddenScene = -3;

        internal static int ActiveSceneHandle;
        internal static bool Building;

        private static readonly List<GameObject> _objects = new List<GameObject>();
        private static readonly List<Component> _components = new List<Component>();
        private static readonly List<Component> _pendingAwake = new List<Component>();
        private static readonly HashSet<Component> _pendingSet = new HashSet<Component>();
        private static readonly List<DestroyEntry> _destroys = new List<DestroyEntry>();
        private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> _methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private class DestroyEntry
        {
            public Object Target;
            public double Due;
        }

        // ---------- registry ----------

        internal static void Register(GameObject go)
        {
            _objects.Add(go);
            _components.Add(go._transform);
        }

        internal static bool IsLive(GameObject go)
        {
            return !ReferenceEquals(go, null) && !go._destroyed && go._scene != AssetScene && go._scene != HiddenScene;
        }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            foreach (GameObject go in _objects.ToArray())
            {
                if (IsLive(go))
                {
                    yield return go;
                }
            }
        }

        internal static void SetSceneRecursive(GameObject go, int scene)
        {
            go._scene = scene;
            foreach (Transform child in go._transform._children)
            {
                SetSceneRecursive(child._gameObject, scene);
            }
        }

        internal static IEnumerable<Object> FindObjects(Type type)
        {
            if (type.IsAssignableFrom(typeof(GameObject)))
            {
                foreach (GameObject go in LiveObjects())
                {
                    if (go.activeInHierarchy)
                    {
                        yield return go;
                    }
                }
                if (type == typeof(GameObject))
                {
                    yield break;
                }
            }
            foreach (Component c in _components.ToArray())
            {
                if (!c._destroyed && type.IsInstanceOfType(c) && IsLive(c._gameObject) && c._gameObject.activeInHierarchy)
                {
                    yield return c;
                }
            }
        }

        internal static GameObject FindGameObject(string name)
        {
            if (name == null)
            {
                return null;
            }
            string first = name.TrimStart('/');
            string rest = null;
            int slash = first.IndexOf('/');
            if (slash >= 0)
            {
                rest = first.Substring(slash + 1);
                first = first.Substring(0, slash);
            }
            foreach (GameObject go in LiveObjects())
            {
                if (go.name != first || !go.activeInHierarchy)
                {
                    continue;
                }
                if (rest == null)
                {
                    return go;
                }
                if (go._transform._parent != null)
                {
                    continue;
                }
                Transform t = go._transform.Find(rest);
                if (t != null && t._gameObject.activeInHierarchy)
                {
                    return t._gameObject;
                }
            }
            return null;
        }

        internal static Component FindInChildren(GameObject go, Type type, bool includeInactive)
        {
            foreach (Component c in AllInChildren(go, type, includeInactive))
            {
                return c;
            }
            return null;
        }

        internal static IEnumerable<Component> AllInChildren(GameObject go, Type type, bool includeInactive)
        {
            List<Component> result = new List<Component>();
            CollectInChildren(go, type, includeInactive, result);
            return result;
        }

        private static void CollectInChildren(GameObject go, Type type, bool includeInactive, List<Component> result)
        {
            if (!includeInactive && !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go._components)
            {
                if (!c._destroyed && type.IsInstanceOfType(c))
                {
                    result.Add(c);
                }
            }
            foreach (Transform child in go._transform._children)
            {
                CollectInChildren(child._gameObject, type, includeInactive, result);
            }
        }

        private static void Subtree(GameObject go, List<GameObject> result)
        {
            result.Add(go);
            foreach (Transform child in go._transform._children)
            {
                Subtree(child._gameObject, result);
            }
        }

        internal static List<GameObject> Subtree(GameObject go)
        {
            List<GameObject> result = new List<GameObject>();
            Subtree(go, result);
            return result;
        }

        internal static IEnumerable<Component> LiveComponents()
        {
            return _components.ToArray();
        }

        // ---------- components and life cycle ----------

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (Object.IsNull(go))
            {
                throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
            }
            if (type == null || !typeof(Component).IsAssignableFrom(type))
            {
                throw new ArgumentException("AddComponent asks for a type that is not a Component: " + type);
            }
            if (type == typeof(Transform))
            {
                return go._transform;
            }
            if (type == typeof(RectTransform))
            {
                return MakeRectTransform(go);
            }
            if (type.IsAbstract)
            {
                Debug.LogError("Cannot add component of abstract type " + type.Name);
                return null;
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type needed in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                {
                    if (needed != null && go.GetComponent(needed) == null)
                    {
                        AddComponent(go, needed);
                    }
                }
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c._gameObject = go;
            go._components.Add(c);
            _components.Add(c);
            ApplySerializedDefaults(c, 0);
            AfterCreate(c);
            return c;
        }

        private static RectTransform MakeRectTransform(GameObject go)
        {
            Transform old = go._transform;
            RectTransform rt = old as RectTransform;
            if (rt != null)
            {
                return rt;
            }
            rt = new RectTransform();
            rt._gameObject = go;
            rt._localPosition = old._localPosition;
            rt._localRotation = old._localRotation;
            rt._localScale = old._localScale;
            rt._parent = old._parent;
            if (old._parent != null)
            {
                int i = old._parent._children.IndexOf(old);
                old._parent._children[i] = rt;
            }
            foreach (Transform child in old._children)
            {
                child._parent = rt;
                rt._children.Add(child);
            }
            old._children.Clear();
            old._parent = null;
            old._destroyed = true;
            go._components[0] = rt;
            go._transform = rt;
            int at = _components.IndexOf(old);
            if (at >= 0)
            {
                _components[at] = rt;
            }
            else
            {
                _components.Add(rt);
            }
            return rt;
        }

        private static void AfterCreate(Component c)
        {
            GameObject go = c._gameObject;
            if (!IsLive(go))
            {
                return;
            }
            if (Building)
            {
                AddPending(c);
                return;
            }
            if (go.activeInHierarchy)
            {
                Activate(c);
            }
        }

        private static void AddPending(Component c)
        {
            if (_pendingSet.Add(c))
            {
                _pendingAwake.Add(c);
            }
        }

        internal static void RunPendingAwakes()
        {
            while (_pendingAwake.Count > 0)
            {
                Component[] pending = _pendingAwake.ToArray();
                _pendingAwake.Clear();
                _pendingSet.Clear();
                foreach (Component c in pending)
                {
                    Activate(c);
                }
            }
        }

        internal static void Activate(Component c)
        {
            GameObject go = c._gameObject;
            if (c._destroyed || !IsLive(go) || !go.activeInHierarchy)
            {
                return;
            }
            if (!c._awoken)
            {
                c._awoken = true;
                c.EngineAwake();
            }
            if (c._destroyed || !go.activeInHierarchy)
            {
                return;
            }
            if (c.EnabledSelf && !c._enableSent)
            {
                c._enableSent = true;
                c.EngineEnable();
            }
        }

        internal static void Deactivate(Component c)
        {
            if (c._enableSent)
            {
                c._enableSent = false;
                c.EngineDisable();
            }
        }

        internal static void OnHierarchyActivated(GameObject go)
        {
            if (!IsLive(go))
            {
                return;
            }
            foreach (GameObject g in Subtree(go))
            {
                if (!g.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in g._components.ToArray())
                {
                    if (Building && !c._awoken)
                    {
                        AddPending(c);
                    }
                    else
                    {
                        Activate(c);
                    }
                }
            }
        }

        internal static void OnHierarchyDeactivated(GameObject go)
        {
            if (!IsLive(go))
            {
                return;
            }
            foreach (GameObject g in Subtree(go))
            {
                foreach (Component c in g._components.ToArray())
                {
                    Deactivate(c);
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null)
                    {
                        StopAllCoroutines(mb);
                    }
                }
            }
        }

        internal static void OnEnabledChanged(Behaviour b)
        {
            if (b._destroyed || !IsLive(b._gameObject))
            {
                return;
            }
            if (b.enabled)
            {
                if (Building && !b._awoken)
                {
                    AddPending(b);
                }
                else if (b._gameObject.activeInHierarchy)
                {
                    Activate(b);
                }
            }
            else
            {
                Deactivate(b);
            }
        }

        // ---------- messages ----------

        internal static MethodInfo FindMethod(Type type, string name)
        {
            return FindMethod(type, name, false);
        }

        // The most derived method of that name (private too); among its overloads the one taking
        // no argument, or with withArg the one taking one argument, else the other.
        internal static MethodInfo FindMethod(Type type, string name, bool withArg)
        {
            Dictionary<string, MethodInfo> byName;
            if (!_methods.TryGetValue(type, out byName))
            {
                byName = new Dictionary<string, MethodInfo>();
                _methods[type] = byName;
            }
            string key = withArg ? name + "/1" : name;
            MethodInfo found;
            if (byName.TryGetValue(key, out found))
            {
                return found;
            }
            int wanted = withArg ? 1 : 0;
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                MethodInfo best = null;
                foreach (MethodInfo m in t.GetMethods(Declared))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition || m.GetParameters().Length > 1)
                    {
                        continue;
                    }
                    if (best == null || m.GetParameters().Length == wanted)
                    {
                        best = m;
                    }
                }
                if (best != null)
                {
                    found = best;
                    break;
                }
            }
            byName[key] = found;
            return found;
        }

        internal static bool Message(MonoBehaviour b, string name)
        {
            return Message(b, name, null, false);
        }

        internal static bool Message(MonoBehaviour b, string name, object arg, bool hasArg)
        {
            MethodInfo m = FindMethod(b.GetType(), name, hasArg);
            if (m == null)
            {
                return false;
            }
            Call(b, m, arg, hasArg);
            return true;
        }

        internal static object Call(MonoBehaviour b, MethodInfo m, object arg, bool hasArg)
        {
            object[] args = null;
            if (m.GetParameters().Length == 1)
            {
                args = new object[] { hasArg ? arg : null };
            }
            try
            {
                object result = m.Invoke(b, args);
                IEnumerator routine = result as IEnumerator;
                if (routine != null && !b._destroyed)
                {
                    StartCoroutine(b, routine);
                }
                return result;
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        internal static void SendMessage(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in go._components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb._destroyed)
                {
                    continue;
                }
                MethodInfo m = FindMethod(mb.GetType(), name, hasValue);
                if (m == null)
                {
                    continue;
                }
                received = true;
                Call(mb, m, value, hasValue);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + name + " has no receiver!");
            }
        }

        internal static void SendToObject(GameObject go, string name, object arg)
        {
            foreach (Component c in go._components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb._destroyed)
                {
                    Message(mb, name, arg, true);
                }
            }
        }

        // ---------- frame phases ----------

        internal static void RunStarts()
        {
            foreach (Component c in _components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                // As in the engine, an object already queued for destruction never starts.
                if (mb == null || mb._started || !Runs(mb) || mb._destroyQueued || mb._gameObject._destroyQueued)
                {
                    continue;
                }
                mb._started = true;
                Message(mb, "Start");
            }
        }

        internal static void RunMessage(string name)
        {
            foreach (Component c in _components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || !mb._started || !Runs(mb))
                {
                    continue;
                }
                Message(mb, name);
            }
        }

        private static bool Runs(MonoBehaviour mb)
        {
            return !mb._destroyed && mb._awoken && mb._enableSent && mb.enabled && IsLive(mb._gameObject) && mb._gameObject.activeInHierarchy;
        }

        // ---------- coroutines and invokes ----------

        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly List<InvokeEntry> _invokes = new List<InvokeEntry>();

        private class InvokeEntry
        {
            public MonoBehaviour Owner;
            public string Name;
            public double Due;
            public float Rate;
            public bool Cancelled;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            if (owner._destroyed || !owner._gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine();
            c._owner = owner;
            c._stack.Push(routine);
            _coroutines.Add(c);
            Step(c);
            return c;
        }

        private static void Step(Coroutine c)
        {
            while (!c._done)
            {
                if (c._owner._destroyed)
                {
                    c._done = true;
                    break;
                }
                IEnumerator top = c._stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    c._done = true;
                    break;
                }
                if (c._done)
                {
                    break;
                }
                if (!moved)
                {
                    c._stack.Pop();
                    if (c._stack.Count == 0)
                    {
                        c._done = true;
                    }
                    continue;
                }
                object current = top.Current;
                c._yieldFrame = Time.frameCount;
                c._waitOn = null;
                c._custom = null;
                if (current == null)
                {
                    c._wait = Coroutine.Wait.Frame;
                    return;
                }
                WaitForSeconds wfs = current as WaitForSeconds;
                if (wfs != null)
                {
                    c._wait = Coroutine.Wait.Seconds;
                    c._resumeAt = Time._time + wfs.m_Seconds;
                    return;
                }
                if (current is WaitForEndOfFrame)
                {
                    c._wait = Coroutine.Wait.EndOfFrame;
                    return;
                }
                Coroutine other = current as Coroutine;
                if (other != null)
                {
                    if (other._done)
                    {
                        continue;
                    }
                    c._wait = Coroutine.Wait.Routine;
                    c._waitOn = other;
                    return;
                }
                CustomYieldInstruction custom = current as CustomYieldInstruction;
                if (custom != null)
                {
                    bool keep;
                    try
                    {
                        keep = custom.keepWaiting;
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                        c._done = true;
                        break;
                    }
                    if (!keep)
                    {
                        c._wait = Coroutine.Wait.Frame;
                        return;
                    }
                    c._wait = Coroutine.Wait.Custom;
                    c._custom = custom;
                    return;
                }
                IEnumerator nested = current as IEnumerator;
                if (nested != null)
                {
                    c._stack.Push(nested);
                    continue;
                }
                c._wait = Coroutine.Wait.Frame;
                return;
            }
            _coroutines.Remove(c);
        }

        internal static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in _coroutines.ToArray())
            {
                if (c._done)
                {
                    _coroutines.Remove(c);
                    continue;
                }
                if (c._owner._destroyed || !IsLive(c._owner._gameObject))
                {
                    c._done = true;
                    _coroutines.Remove(c);
                    continue;
                }
                bool ready = false;
                if (endOfFrame)
                {
                    ready = c._wait == Coroutine.Wait.EndOfFrame;
                }
                else if (c._yieldFrame < Time.frameCount)
                {
                    switch (c._wait)
                    {
                        case Coroutine.Wait.Frame:
                            ready = true;
                            break;
                        case Coroutine.Wait.Seconds:
                            ready = Time._time + 1e-5 >= c._resumeAt;
                            break;
                        case Coroutine.Wait.Routine:
                            ready = c._waitOn._done;
                            break;
                        case Coroutine.Wait.Custom:
                            try
                            {
                                ready = !c._custom.keepWaiting;
                            }
                            catch (Exception e)
                            {
                                Debug.LogException(e);
                                c._done = true;
                            }
                            break;
                    }
                }
                if (ready && !c._done)
                {
                    Step(c);
                }
            }
        }

        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in _coroutines.ToArray())
            {
                if (ReferenceEquals(c._owner, owner))
                {
                    c._done = true;
                    _coroutines.Remove(c);
                }
            }
        }

        internal static void Invoke(MonoBehaviour owner, string name, float time, float rate)
        {
            if (FindMethod(owner.GetType(), name) == null)
            {
                Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + name + " couldn't be called.");
                return;
            }
            InvokeEntry e = new InvokeEntry();
            e.Owner = owner;
            e.Name = name;
            e.Due = Time._time + time;
            e.Rate = rate;
            _invokes.Add(e);
        }

        internal static void CancelInvoke(MonoBehaviour owner, string name)
        {
            foreach (InvokeEntry e in _invokes.ToArray())
            {
                if (ReferenceEquals(e.Owner, owner) && (name == null || e.Name == name))
                {
                    e.Cancelled = true;
                    _invokes.Remove(e);
                }
            }
        }

        internal static void RunInvokes()
        {
            foreach (InvokeEntry e in _invokes.ToArray())
            {
                if (e.Cancelled)
                {
                    continue;
                }
                if (e.Owner._destroyed || !IsLive(e.Owner._gameObject))
                {
                    _invokes.Remove(e);
                    continue;
                }
                if (Time._time + 1e-5 < e.Due)
                {
                    continue;
                }
                if (e.Rate > 0f)
                {
                    e.Due += e.Rate;
                }
                else
                {
                    _invokes.Remove(e);
                }
                MethodInfo m = FindMethod(e.Owner.GetType(), e.Name);
                if (m != null)
                {
                    Call(e.Owner, m, null, false);
                }
            }
        }

        // ---------- destroy ----------

        internal static void QueueDestroy(Object obj, float t)
        {
            DestroyEntry e = new DestroyEntry();
            e.Target = obj;
            e.Due = t > 0f ? Time._time + t : double.NegativeInfinity;
            _destroys.Add(e);
            if (t <= 0f)
            {
                obj._destroyQueued = true;
            }
        }

        internal static void RunDestroys()
        {
            for (int round = 0; round < 100; round++)
            {
                List<DestroyEntry> due = new List<DestroyEntry>();
                foreach (DestroyEntry e in _destroys)
                {
                    if (e.Due <= Time._time + 1e-5)
                    {
                        due.Add(e);
                    }
                }
                if (due.Count == 0)
                {
                    return;
                }
                foreach (DestroyEntry e in due)
                {
                    _destroys.Remove(e);
                }
                foreach (DestroyEntry e in due)
                {
                    if (!e.Target._destroyed)
                    {
                        DestroyNow(e.Target, false);
                    }
                }
            }
        }

        internal static void DestroyNow(Object obj, bool immediate)
        {
            GameObject go = obj as GameObject;
            if (go != null)
            {
                DestroyGameObject(go, true);
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed; destroy the GameObject instead.");
                return;
            }
            Component c = obj as Component;
            if (c != null)
            {
                DestroyComponent(c);
                return;
            }
            // Any other object, such as a ScriptableObject, is only flagged as destroyed here and
            // gets no OnDestroy, unlike Unity, which sends OnDestroy to a ScriptableObject when it
            // is destroyed.
            obj._destroyed = true;
        }

        private static void DestroyComponent(Component c)
        {
            if (c._destroyed)
            {
                return;
            }
            if (IsLive(c._gameObject))
            {
                Deactivate(c);
                if (c._awoken)
                {
                    c.EngineDestroy();
                }
            }
            c._destroyed = true;
            c._gameObject._components.Remove(c);
            _components.Remove(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                StopAllCoroutines(mb);
                CancelInvoke(mb, null);
            }
        }

        internal static void DestroyGameObject(GameObject go, bool sendMessages)
        {
            if (go._destroyed)
            {
                return;
            }
            List<GameObject> all = Subtree(go);
            if (sendMessages && IsLive(go))
            {
                foreach (GameObject g in all)
                {
                    foreach (Component c in g._components.ToArray())
                    {
                        Deactivate(c);
                    }
                }
                foreach (GameObject g in all)
                {
                    foreach (Component c in g._components.ToArray())
                    {
                        if (c._awoken && !c._destroyed)
                        {
                            c.EngineDestroy();
                        }
                    }
                }
            }
            if (go._transform._parent != null)
            {
                go._transform._parent._children.Remove(go._transform);
                go._transform._parent = null;
            }
            foreach (GameObject g in all)
            {
                g._destroyed = true;
                _objects.Remove(g);
                foreach (Component c in g._components)
                {
                    c._destroyed = true;
                    _components.Remove(c);
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null)
                    {
                        StopAllCoroutines(mb);
                        CancelInvoke(mb, null);
                    }
                }
            }
        }

        internal static void DestroyScene()
        {
            foreach (GameObject go in _objects.ToArray())
            {
                if (!go._destroyed && go._transform._parent == null && go._scene >= 0)
                {
                    DestroyGameObject(go, true);
                }
            }
        }

        internal static void ResetAll()
        {
            foreach (GameObject go in _objects.ToArray())
            {
                go._destroyed = true;
                foreach (Component c in go._components)
                {
                    c._destroyed = true;
                }
            }
            _objects.Clear();
            _components.Clear();
            _pendingAwake.Clear();
            _pendingSet.Clear();
            _destroys.Clear();
            _coroutines.Clear();
            _invokes.Clear();
            Building = false;
        }

        // ---------- serialized fields ----------

        private static readonly HashSet<string> EngineNamespaces = new HashSet<string>
        {
            "UnityEngine", "UnityEngine.UI", "UnityEngine.EventSystems", "UnityEngine.Events", "UnityEngine.SceneManagement"
        };

        internal static bool IsEngineType(Type t)
        {
            return t.Assembly == typeof(Runtime).Assembly && t.Namespace != null && EngineNamespaces.Contains(t.Namespace);
        }

        internal static bool IsSerializedField(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || (f.Attributes & FieldAttributes.NotSerialized) != 0)
            {
                return false;
            }
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))
            {
                return false;
            }
            return IsSerializableType(f.FieldType, true);
        }

        private static bool IsSerializableType(Type t, bool allowCollection)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string))
            {
                return true;
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray)
            {
                return allowCollection && t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType(), false);
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return allowCollection && IsSerializableType(t.GetGenericArguments()[0], false);
            }
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsGenericTypeDefinition)
            {
                return false;
            }
            if (IsEngineType(t))
            {
                return true;
            }
            if (t.Namespace != null && t.Namespace.StartsWith("System", StringComparison.Ordinal))
            {
                return false;
            }
            return (t.Attributes & TypeAttributes.Serializable) != 0;
        }

        private static bool IsPlainSerializableClass(Type t)
        {
            return t.IsClass && t != typeof(string) && !t.IsArray && !typeof(Object).IsAssignableFrom(t)
                && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                && IsSerializableType(t, false);
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                if (IsEngineType(t))
                {
                    continue;
                }
                foreach (FieldInfo f in t.GetFields(Declared))
                {
                    if (IsSerializedField(f))
                    {
                        yield return f;
                    }
                }
            }
        }

        internal static void ApplySerializedDefaults(object obj, int depth)
        {
            if (depth > 7)
            {
                return;
            }
            foreach (FieldInfo f in SerializedFields(obj.GetType()))
            {
                Type ft = f.FieldType;
                object value = f.GetValue(obj);
                if (value == null)
                {
                    if (ft == typeof(string))
                    {
                        f.SetValue(obj, "");
                    }
                    else if (ft.IsArray)
                    {
                        f.SetValue(obj, Array.CreateInstance(ft.GetElementType(), 0));
                    }
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        f.SetValue(obj, Activator.CreateInstance(ft));
                    }
                    else if (IsPlainSerializableClass(ft))
                    {
                        object created = null;
                        try
                        {
                            created = Activator.CreateInstance(ft, true);
                        }
                        catch (MissingMethodException)
                        {
                        }
                        if (created != null)
                        {
                            f.SetValue(obj, created);
                            if (!IsEngineType(ft))
                            {
                                ApplySerializedDefaults(created, depth + 1);
                            }
                        }
                    }
                }
                else if (IsPlainSerializableClass(ft) && !IsEngineType(ft) && !ft.IsValueType)
                {
                    ApplySerializedDefaults(value, depth + 1);
                }
            }
        }

        // ---------- instantiate ----------

        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (Object.IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject srcGo = original as GameObject;
            Component srcComp = original as Component;
            if (srcComp != null)
            {
                srcGo = srcComp._gameObject;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if (srcGo == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                map[original] = copy;
                CopyFields(original, copy, map, 0);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            int scene = parent != null ? parent.root._gameObject._scene : ActiveSceneHandle;
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject clone = CloneStructure(srcGo, scene, map, pairs);
            foreach (KeyValuePair<Component, Component> p in pairs)
            {
                CopyFields(p.Key, p.Value, map, 0);
            }
            clone.name = srcGo.name + "(Clone)";
            Transform ct = clone._transform;
            Transform st = srcGo._transform;
            if (parent != null)
            {
                ct._parent = parent;
                parent._children.Add(ct);
            }
            if (position.HasValue)
            {
                ct.position = position.Value;
                ct.rotation = rotation.Value;
            }
            else if (parent == null || worldPositionStays)
            {
                ct.position = st.position;
                ct.rotation = st.rotation;
            }
            List<GameObject> all = Subtree(clone);
            if (IsLive(clone))
            {
                foreach (GameObject g in all)
                {
                    foreach (Component c in g._components.ToArray())
                    {
                        if (Building)
                        {
                            AddPending(c);
                        }
                        else if (g.activeInHierarchy)
                        {
                            Activate(c);
                        }
                    }
                }
            }
            if (srcComp != null)
            {
                return (Object)map[srcComp];
            }
            return clone;
        }

        private static GameObject CloneStructure(GameObject src, int scene, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject go = new GameObject(src.name, scene);
            if (src._transform is RectTransform)
            {
                MakeRectTransform(go);
            }
            go._activeSelf = src._activeSelf;
            go.tag = src.tag;
            go.layer = src.layer;
            map[src] = go;
            map[src._transform] = go._transform;
            pairs.Add(new KeyValuePair<Component, Component>(src._transform, go._transform));
            foreach (Component c in src._components)
            {
                if (c is Transform || c._destroyed)
                {
                    continue;
                }
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy._gameObject = go;
                go._components.Add(copy);
                _components.Add(copy);
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in src._transform._children)
            {
                GameObject childClone = CloneStructure(child._gameObject, scene, map, pairs);
                childClone._transform._parent = go._transform;
                go._transform._children.Add(childClone._transform);
            }
            return go;
        }

        private static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
        {
            for (Type t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                bool engine = IsEngineType(t);
                foreach (FieldInfo f in t.GetFields(Declared))
                {
                    if (f.IsStatic || (f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly || f.IsLiteral)
                    {
                        continue;
                    }
                    if (!engine && !IsSerializedField(f))
                    {
                        continue;
                    }
                    f.SetValue(dst, DeepCopy(f.GetValue(src), map, depth));
                }
            }
        }

        private static object DeepCopy(object value, Dictionary<object, object> map, int depth)
        {
            if (value == null)
            {
                return null;
            }
            Object uo = value as Object;
            if (!ReferenceEquals(uo, null))
            {
                object mapped;
                return map.TryGetValue(uo, out mapped) ? mapped : uo;
            }
            Type t = value.GetType();
            if (t.IsValueType || value is string || depth > 10)
            {
                return value;
            }
            Array arr = value as Array;
            if (arr != null)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++)
                {
                    copy.SetValue(DeepCopy(arr.GetValue(i), map, depth + 1), i);
                }
                return copy;
            }
            Delegate d = value as Delegate;
            if (d != null)
            {
                return RemapDelegate(d, map);
            }
            if (t.IsGenericType)
            {
                Type def = t.GetGenericTypeDefinition();
                if (def == typeof(List<>) || def == typeof(HashSet<>))
                {
                    object copy = Activator.CreateInstance(t);
                    MethodInfo add = t.GetMethod("Add");
                    foreach (object item in (IEnumerable)value)
                    {
                        add.Invoke(copy, new[] { DeepCopy(item, map, depth + 1) });
                    }
                    return copy;
                }
                if (def == typeof(Dictionary<,>))
                {
                    IDictionary src = (IDictionary)value;
                    IDictionary copy = (IDictionary)Activator.CreateInstance(t);
                    foreach (DictionaryEntry e in src)
                    {
                        copy[DeepCopy(e.Key, map, depth + 1)] = DeepCopy(e.Value, map, depth + 1);
                    }
                    return copy;
                }
            }
            if (IsPlainSerializableClass(t))
            {
                object copy;
                try
                {
                    copy = Activator.CreateInstance(t, true);
                }
                catch (MissingMethodException)
                {
                    copy = RuntimeHelpers.GetUninitializedObject(t);
                }
                CopyFields(value, copy, map, depth + 1);
                return copy;
            }
            return value;
        }

        private static Delegate RemapDelegate(Delegate d, Dictionary<object, object> map)
        {
            Delegate[] parts = d.GetInvocationList();
            Delegate result = null;
            foreach (Delegate part in parts)
            {
                Delegate mapped = part;
                object target;
                if (part.Target != null && map.TryGetValue(part.Target, out target))
                {
                    mapped = Delegate.CreateDelegate(part.GetType(), target, part.Method);
                }
                result = Delegate.Combine(result, mapped);
            }
            return result;
        }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message)
        {
        }
    }
}
