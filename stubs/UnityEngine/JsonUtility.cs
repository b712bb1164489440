// Stands in for the Unity engine: JsonUtility.FromJson, which fills the serialized fields (public or
// [SerializeField]) of a new instance from the members of a JSON object, as Unity's serializer does.
// Fields absent from the JSON, or given a string for a number (or the reverse), keep their initial
// values; unknown JSON members are ignored.
using System;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            object target = Activator.CreateInstance(typeof(T), true);
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    JsonElement value;
                    if (Cloner.IsSerialized(f) && doc.RootElement.TryGetProperty(f.Name, out value)
                        && (value.ValueKind == JsonValueKind.String) == (f.FieldType == typeof(string)))
                        f.SetValue(target, value.Deserialize(f.FieldType));
                }
            }
            return (T)target;
        }
    }
}
