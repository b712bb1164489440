// Stands in for the Unity engine: Application (scene loads, quit), Screen, QualitySettings, Cursor.

namespace UnityEngine
{
    public sealed class Application
    {
        // Sync load: inside a frame it happens at the end of that frame, outside a frame at once.
        public static void LoadLevel(string name) { SceneLoading.RequestLoad(name); }

        // Async load: progress stops at 0.9 until allowSceneActivation is true.
        public static AsyncOperation LoadLevelAsync(string levelName) { return SceneLoading.RequestAsync(levelName); }

        // Sets EngineHost.quitRequested (the host decides when to stop) and saves PlayerPrefs, as the player does on quit.
        public static void Quit()
        {
            EngineHost.quitRequested = true;
            PlayerPrefs.SaveIfChanged();
        }
    }

    public sealed class Screen
    {
        static int s_width = 1280;
        static int s_height = 720;
        static bool s_fullScreen = true;

        static readonly Resolution[] s_resolutions =
        {
            MakeResolution(1024, 768), MakeResolution(1280, 720), MakeResolution(1366, 768),
            MakeResolution(1600, 900), MakeResolution(1920, 1080),
        };

        static Resolution MakeResolution(int w, int h)
        {
            Resolution r = new Resolution();
            r.width = w;
            r.height = h;
            return r;
        }

        internal static void Reset()
        {
            s_width = 1280;
            s_height = 720;
            s_fullScreen = true;
        }

        public static int width { get { return s_width; } }
        public static int height { get { return s_height; } }
        public static bool fullScreen { get { return s_fullScreen; } }
        public static Resolution[] resolutions { get { return (Resolution[])s_resolutions.Clone(); } }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            s_width = width;
            s_height = height;
            s_fullScreen = fullscreen;
        }
    }

    public sealed class QualitySettings : Object
    {
        static int s_vSyncCount = 1;
        static int s_qualityLevel;

        public static int vSyncCount { get { return s_vSyncCount; } set { s_vSyncCount = value; } }

        public static int GetQualityLevel() { return s_qualityLevel; }

        public static void SetQualityLevel(int index) { s_qualityLevel = index; }
    }

    public sealed class Cursor
    {
        static bool s_visible = true;

        public static bool visible { get { return s_visible; } set { s_visible = value; } }
    }
}
