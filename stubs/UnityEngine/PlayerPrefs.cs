// Stands in for the Unity engine: PlayerPrefs, a string store kept in an XML file
// (EngineHost.playerPrefsPath). Keys live in memory; Save (and Application.Quit) writes the file.
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace UnityEngine
{
    /// <summary>
    /// Holds only strings and has no DeleteAll, whereas Unity's PlayerPrefs also stores ints and
    /// floats and can delete every key at once.
    /// </summary>
    public sealed class PlayerPrefs
    {
        static Dictionary<string, string> s_values;
        static string s_loadedFrom;
        static bool s_changed;

        internal static void Forget()
        {
            s_values = null;
            s_loadedFrom = null;
            s_changed = false;
        }

        static Dictionary<string, string> Values
        {
            get
            {
                string path = EngineHost.playerPrefsPath;
                if (s_values == null || s_loadedFrom != path)
                {
                    s_values = Load(path);
                    s_loadedFrom = path;
                }
                return s_values;
            }
        }

        static Dictionary<string, string> Load(string path)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            if (!File.Exists(path)) return values;
            XmlDocument doc = new XmlDocument();
            doc.PreserveWhitespace = true;
            doc.Load(path);
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                XmlElement e = node as XmlElement;
                if (e != null) values[e.GetAttribute("name")] = e.InnerText;
            }
            return values;
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static string GetString(string key) { return GetString(key, ""); }

        public static string GetString(string key, string defaultValue)
        {
            string v;
            return Values.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value ?? "";
            s_changed = true;
        }

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key)) s_changed = true;
        }

        // On quit the player writes what changed since the last save.
        internal static void SaveIfChanged()
        {
            if (s_changed) Save();
        }

        public static void Save()
        {
            string path = EngineHost.playerPrefsPath;
            Dictionary<string, string> values = Values;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.NewLineHandling = NewLineHandling.Entitize;
            using (XmlWriter w = XmlWriter.Create(path, settings))
            {
                w.WriteStartElement("PlayerPrefs");
                foreach (KeyValuePair<string, string> p in values)
                {
                    w.WriteStartElement("pref");
                    w.WriteAttributeString("name", p.Key);
                    w.WriteString(p.Value);
                    w.WriteEndElement();
                }
                w.WriteEndElement();
            }
            s_changed = false;
        }
    }
}
