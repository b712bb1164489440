/*
 * Stores objects in PlayerPrefs as XML strings from XmlSerializer, one string per key. Load
 * returns default(T) for a missing key, the Cloud methods use the same local storage, and
 * ClearCloud does nothing.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;
/*
    游戏存档
*/
public class SaveData
{

    /// <summary>
    /// The prefix GameDataSave.LocalSaveHeadPath puts before every local key.
    /// </summary>
    public static string GetSteamId()
    {
        return "0";
    }
    /// <summary>
    /// 判断是否存在KEY指向的数据
    /// </summary>

    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }
    /// <summary>
    /// 加载数据
    /// </summary>

    public static T Load<T>(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            XmlSerializer xs = new XmlSerializer(typeof(T));
            StringReader sr = new StringReader(PlayerPrefs.GetString(key));
            XmlReaderSettings settings = new XmlReaderSettings();
            // DTDs are prohibited and no resolver is set, so a stored string containing a DOCTYPE
            // throws instead of being processed.
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;
            XmlReader reader = XmlReader.Create(sr, settings);
            // Text that does not match T makes Deserialize throw InvalidOperationException.
            return (T)xs.Deserialize(reader);
        }
        else
        {
            return default(T);
        }
    }
    /// <summary>
    /// 保存数据
    /// </summary>
    public static void Save<T>(string key, T source)
    {
        XmlSerializer xs = new XmlSerializer(typeof(T));
        StringWriter sw = new StringWriter();
        xs.Serialize(sw, source);

        PlayerPrefs.SetString(key, sw.ToString());
        // Saving at once writes the change to disk instead of waiting for Unity's save on quit.
        PlayerPrefs.Save();
    }
    public class CloudData
    {
        public int saveTimes;
    }
    public static T CloudLoad<T>(string key)
    {
        return Load<T>(key);
    }
    public static void CloudSave<T>(string key, T source)
    {
        Save(key, source);
    }
    public static void ClearCloud(string key)
    {

    }
    public static void Clear(string key)
    {
        // Deletes the key and saves at once; HasKey then returns false for it.
        PlayerPrefs.DeleteKey(key);
        PlayerPrefs.Save();
    }
}
