// Stands in for the Unity engine: Resources. A load finds, in order, an object registered with
// EngineHost.RegisterResource (paths matched without regard to case, as in Unity), then a text file
// EngineHost.resourcesFolder/<path>.<any extension> (as a TextAsset); otherwise null.
using System;
using System.Collections.Generic;
using System.IO;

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
                return systemTypeInstance.IsInstanceOfType(obj) ? obj : null;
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
            string dir = Path.GetDirectoryName(Path.Combine(EngineHost.resourcesFolder, key));
            if (!Directory.Exists(dir)) return null;
            string[] files = Directory.GetFiles(dir, Path.GetFileName(key) + ".*");
            if (files.Length == 0) return null;
            // Read as UTF-8 (a byte-order mark, if any, decides the encoding).
            TextAsset asset = new TextAsset(File.ReadAllText(files[0]));
            asset.name = Path.GetFileName(key);
            s_texts[key] = asset;
            return asset;
        }
    }

    public sealed class TextAsset : Object
    {
        readonly string _text;

        // Stand-in only (later Unity versions have it): a text asset made in code, for RegisterResource.
        public TextAsset(string text) { _text = text ?? ""; }

        public string text { get { return _text; } }
    }

    public sealed class ResourceRequest : AsyncOperation
    {
        internal Object _asset;

        public Object asset { get { return _asset; } }
    }
}
