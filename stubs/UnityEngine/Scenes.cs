// Part of the Unity engine stand-in: scenes (UnityEngine.SceneManagement), built by the host's registered builders.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Only Single is defined here; Unity's LoadSceneMode also has Additive.
    /// </summary>
    public enum LoadSceneMode
    {
        Single = 0
    }

    public struct Scene : IEquatable<Scene>
    {
        private readonly int _buildIndex;
        private readonly int _handle;

        /// <summary>
        /// The name argument is dropped here, so this Scene has no name, unlike Unity's Scene,
        /// which has a name property.
        /// </summary>
        internal Scene(int buildIndex, string name, int handle)
        {
            _buildIndex = buildIndex;
            _handle = handle;
        }

        public int buildIndex { get { return _buildIndex; } }

        public bool Equals(Scene other) { return _handle == other._handle; }
        public override bool Equals(object other) { return other is Scene && Equals((Scene)other); }
        public override int GetHashCode() { return _handle; }
    }

    public static class SceneManager
    {
        internal static Scene _active = new Scene(-1, "", 0);
        private static int _nextHandle;
        private static int _pendingIndex = -1;
        private static readonly Dictionary<int, Action> _builders = new Dictionary<int, Action>();
        private static readonly Dictionary<int, string> _names = new Dictionary<int, string>();

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return _active;
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            LoadScene(sceneBuildIndex, LoadSceneMode.Single);
        }

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode)
        {
            if (!_builders.ContainsKey(sceneBuildIndex))
            {
                Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            _pendingIndex = sceneBuildIndex;
        }

        public static void LoadScene(string sceneName)
        {
            LoadScene(sceneName, LoadSceneMode.Single);
        }

        /// <summary>
        /// Only an exact match against a registered name finds a scene here, while Unity's
        /// LoadScene also accepts a scene path.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            foreach (KeyValuePair<int, string> p in _names)
            {
                if (p.Value == sceneName)
                {
                    LoadScene(p.Key, mode);
                    return;
                }
            }
            Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
        }

        internal static void Register(int buildIndex, Action build, string name)
        {
            _builders[buildIndex] = build;
            if (name != null)
            {
                _names[buildIndex] = name;
            }
            else
            {
                _names.Remove(buildIndex);
            }
        }

        internal static void Reset()
        {
            _builders.Clear();
            _names.Clear();
            _pendingIndex = -1;
            sceneLoaded = null;
            _nextHandle = 0;
            _active = new Scene(-1, "", 0);
            Runtime.ActiveSceneHandle = 0;
        }

        internal static void RunPendingLoad()
        {
            if (_pendingIndex < 0)
            {
                return;
            }
            int index = _pendingIndex;
            _pendingIndex = -1;
            LoadNow(index);
        }

        internal static void LoadNow(int index)
        {
            Action build;
            if (!_builders.TryGetValue(index, out build))
            {
                Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            Runtime.DestroyScene();
            string name;
            _names.TryGetValue(index, out name);
            _nextHandle++;
            _active = new Scene(index, name, _nextHandle);
            Runtime.ActiveSceneHandle = _nextHandle;
            Runtime.Building = true;
            try
            {
                if (build != null)
                {
                    build();
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                Runtime.Building = false;
            }
            Runtime.RunPendingAwakes();
            UnityAction<Scene, LoadSceneMode> handlers = sceneLoaded;
            if (handlers != null)
            {
                foreach (Delegate d in handlers.GetInvocationList())
                {
                    try
                    {
                        ((UnityAction<Scene, LoadSceneMode>)d)(_active, LoadSceneMode.Single);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
        }
    }
}
