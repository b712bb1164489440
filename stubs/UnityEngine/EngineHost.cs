// Stands in for the Unity player itself (stand-in only, not Unity API): what the start program and the
// tests use to run frames, build prefabs and scenes, register resources, and feed input.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class EngineHost
    {
        // Seconds of one frame (unscaled); with the default, one FixedUpdate step per frame.
        public static float frameTime = 0.02f;

        // Folder of text data read by Resources.Load as TextAssets.
        public static string resourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");

        // File PlayerPrefs keeps its keys in.
        public static string playerPrefsPath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify),
            "unity-standin", "PlayerPrefs.xml");

        // Input.mousePosition (pixels, origin bottom-left).
        public static Vector3 mousePosition;

        // Every Debug.Log / LogWarning / LogError / LogException line (also written to stdout).
        public static readonly List<string> log = new List<string>();

        // Set by Application.Quit.
        public static bool quitRequested;

        // Name of the scene last loaded ("" before any load).
        public static string loadedScene { get; internal set; } = "";

        // A new empty world: every object gone (scene, DontDestroyOnLoad, prefabs; live scripts get
        // OnDisable/OnDestroy as on quit), time 0, timeScale 1, resources, scenes, input and log cleared.
        public static void Reset()
        {
            World.Reset();
            Time.Reset();
            Input.Reset();
            Resources.Reset();
            SceneLoading.Reset();
            Screen.Reset();
            PlayerPrefs.Forget();
            RenderTexture.active = null;
            mousePosition = Vector3.zero;
            quitRequested = false;
            loadedScene = "";
            log.Clear();
        }

        public static void Frame()
        {
            World.RunFrame(frameTime);
        }

        public static void RunFrames(int n)
        {
            for (int i = 0; i < n; i++) Frame();
        }

        // As many frames as cover s seconds of unscaled time.
        public static void RunSeconds(float s)
        {
            int frames = (int)Math.Ceiling(s / frameTime - 1e-6);
            RunFrames(frames);
        }

        // A GameObject asset outside the scene: no messages, not found by Find, survives scene loads.
        // Parent children to it before adding their components, so they never wake in the scene.
        public static GameObject CreatePrefab(string name)
        {
            GameObject go = new GameObject(name, false);
            go._isAsset = true;
            World.AddRoot(go);
            return go;
        }

        // Resources.Load(path) returns obj.
        public static void RegisterResource(string path, Object obj)
        {
            Resources.s_registered[Resources.Normalize(path)] = obj;
        }

        // What a load of scene `name` builds (after the old scene's roots are destroyed).
        public static void RegisterScene(string name, Action build)
        {
            SceneLoading.s_scenes[name] = build;
        }

        public static void SetKey(KeyCode key, bool down)
        {
            if (down) Input.s_hostKeys.Add(key);
            else Input.s_hostKeys.Remove(key);
        }

        public static void SetMouseButton(int button, bool down)
        {
            SetKey(KeyCode.Mouse0 + button, down);
        }
    }
}
