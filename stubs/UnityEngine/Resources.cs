// Stands in for the Unity engine: Resources. A load finds, in order, an object registered with
// EngineHost.RegisterResource, then a text file EngineHost.resourcesFolder/<path>.<any extension>
// (as a TextAsset); otherwise null. Paths are matched without regard to case, as in Unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public sealed class Resources
    {
        internal static readonly Dictionary<string, Object> s_registered = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, TextAsset> s_texts = new Dictionary<string, TextAsset>(StringComparer.OrdinalIgnoreCase);

        internal static void Reset()
        {
            s_registered.Clear();
            s_texts.Clear();
        }

        internal static string Normalize(string path)
        {
            return (path ?? "").Replace('\\', '/').Trim().Trim('/');
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = Normalize(path);
            Object obj;
            if (s_registered.TryGetValue(key, out obj) && obj != null)
            {
                if (systemTypeInstance.IsInstanceOfType(obj)) return obj;
                GameObject go = obj as GameObject;
                if (go != null && typeof(Component).IsAssignableFrom(systemTypeInstance)) return go.GetComponent(systemTypeInstance);
                return null;
            }
            if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return LoadText(key);
            return null;
        }

        public static ResourceRequest LoadAsync(string path)
        {
            ResourceRequest request = new ResourceRequest();
            request._asset = Load(path, typeof(Object));
            request._progress = 1f;
            request._isDone = true;
            return request;
        }

        static TextAsset LoadText(string key)
        {
            TextAsset cached;
            if (s_texts.TryGetValue(key, out cached) && cached != null) return cached;
            string file = FindFile(EngineHost.resourcesFolder, key);
            if (file == null) return null;
            TextAsset asset = new TextAsset(File.ReadAllBytes(file));
            asset.name = Path.GetFileNameWithoutExtension(file);
            s_texts[key] = asset;
            return asset;
        }

        // folder/<dirs>/<name>.<ext>, each part matched exactly first, then ignoring case.
        static string FindFile(string folder, string key)
        {
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder) || key.Length == 0) return null;
            string[] parts = key.Split('/');
            string dir = folder;
            for (int i = 0; i < parts.Length - 1; i++)
            {
                dir = Pick(Directory.GetDirectories(dir), parts[i], false);
                if (dir == null) return null;
            }
            return Pick(Directory.GetFiles(dir), parts[parts.Length - 1], true);
        }

        static string Pick(string[] entries, string name, bool stripExtension)
        {
            Array.Sort(entries, StringComparer.Ordinal);
            string loose = null;
            foreach (string e in entries)
            {
                if (stripExtension && e.EndsWith(".meta", StringComparison.OrdinalIgnoreCase)) continue;
                string n = stripExtension ? Path.GetFileNameWithoutExtension(e) : Path.GetFileName(e);
                if (stripExtension && !Path.HasExtension(e)) continue;
                if (n == name) return e;
                if (loose == null && string.Equals(n, name, StringComparison.OrdinalIgnoreCase)) loose = e;
            }
            return loose;
        }
    }

    public sealed class TextAsset : Object
    {
        readonly byte[] _bytes;

        internal TextAsset(byte[] bytes) { _bytes = bytes ?? new byte[0]; }

        // Stand-in only (later Unity versions have it): a text asset made in code, for RegisterResource.
        public TextAsset(string text) : this(new UTF8Encoding(false).GetBytes(text ?? "")) { }

        // The bytes as UTF-8 (a byte-order mark, if any, decides the encoding).
        public string text
        {
            get
            {
                using (StreamReader r = new StreamReader(new MemoryStream(_bytes), Encoding.UTF8, true)) return r.ReadToEnd();
            }
        }
    }

    public sealed class ResourceRequest : AsyncOperation
    {
        internal Object _asset;

        public Object asset { get { return _asset; } }
    }
}
