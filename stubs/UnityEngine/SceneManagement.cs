// Stands in for the Unity engine: scene loading (AsyncOperation, UnityEngine.SceneManagement.SceneManager).
// Scene files don't exist: a load runs what EngineHost.RegisterScene registered for the name, after
// destroying every scene root not kept with DontDestroyOnLoad.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal float _progress;
        internal bool _isDone;
        internal string _sceneName;
        bool _allowSceneActivation = true;

        public bool isDone { get { return _isDone; } }
        public float progress { get { return _progress; } }
        public bool allowSceneActivation { get { return _allowSceneActivation; } set { _allowSceneActivation = value; } }
    }

    internal static class SceneLoading
    {
        internal static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
        static string s_pendingLoad;
        static readonly List<AsyncOperation> s_async = new List<AsyncOperation>();

        internal static void Reset()
        {
            s_scenes.Clear();
            s_pendingLoad = null;
            s_async.Clear();
        }

        static bool Exists(string name)
        {
            if (name != null && s_scenes.ContainsKey(name)) return true;
            Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
            return false;
        }

        internal static void RequestLoad(string name)
        {
            if (!Exists(name)) return;
            if (World.inFrame) s_pendingLoad = name;
            else LoadNow(name);
        }

        internal static AsyncOperation RequestAsync(string name)
        {
            if (!Exists(name)) return null;
            AsyncOperation op = new AsyncOperation();
            op._sceneName = name;
            s_async.Add(op);
            return op;
        }

        static void LoadNow(string name)
        {
            World.DestroySceneRoots();
            EngineHost.loadedScene = name;
            try
            {
                s_scenes[name]();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        // End of frame: a requested load happens; the first async load moves 0.3 a frame up to 0.9,
        // then waits for allowSceneActivation before it switches the scene.
        internal static void ProcessEndOfFrame()
        {
            if (s_pendingLoad != null)
            {
                string name = s_pendingLoad;
                s_pendingLoad = null;
                LoadNow(name);
            }
            if (s_async.Count == 0) return;
            AsyncOperation op = s_async[0];
            if (op._progress < 0.9f)
            {
                // Progress climbs by a fixed 0.3 a frame (0, 0.3, 0.6, then capped at 0.9) in this
                // stub. In Unity it follows the actual loading work. As in Unity, it holds at 0.9
                // while allowSceneActivation is false.
                op._progress = Math.Min(0.9f, op._progress + 0.3f);
            }
            else if (op.allowSceneActivation)
            {
                s_async.RemoveAt(0);
                LoadNow(op._sceneName);
                op._progress = 1f;
                op._isDone = true;
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName) { return SceneLoading.RequestAsync(sceneName); }
    }
}
