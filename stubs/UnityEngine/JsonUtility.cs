// Stands in for the Unity engine: JsonUtility.FromJson, which fills the serialized fields (public or
// [SerializeField]) of a new instance from a JSON object, as Unity's serializer does. Fields absent from
// the JSON keep their initial values; unknown JSON members are ignored.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        const BindingFlags FieldFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static T FromJson<T>(string json)
        {
            return (T)FromJson(json, typeof(T));
        }

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            JsonDocument doc;
            try
            {
                doc = JsonDocument.Parse(json);
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message);
            }
            using (doc)
            {
                if (doc.RootElement.ValueKind != JsonValueKind.Object)
                    throw new ArgumentException("JSON must represent an object type.");
                return ReadObject(doc.RootElement, type);
            }
        }

        static object ReadObject(JsonElement e, Type type)
        {
            object target = type.IsValueType ? Activator.CreateInstance(type) : Activator.CreateInstance(type, true);
            for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(FieldFlags))
                {
                    if (!Cloner.IsSerialized(f)) continue;
                    JsonElement value;
                    if (!e.TryGetProperty(f.Name, out value)) continue;
                    f.SetValue(target, ReadValue(value, f.FieldType, f.GetValue(target)));
                }
            }
            return target;
        }

        static object ReadValue(JsonElement e, Type type, object current)
        {
            if (type == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.ValueKind == JsonValueKind.Null ? null : e.GetRawText();
            if (type == typeof(bool)) return e.ValueKind == JsonValueKind.True || (e.ValueKind == JsonValueKind.Number && e.GetDouble() != 0);
            if (type.IsEnum) return Enum.ToObject(type, e.ValueKind == JsonValueKind.Number ? e.GetInt64() : 0L);
            if (type.IsPrimitive)
            {
                if (e.ValueKind != JsonValueKind.Number) return current;
                if (type == typeof(float)) return (float)e.GetDouble();
                if (type == typeof(double)) return e.GetDouble();
                if (type == typeof(char)) return (char)e.GetInt32();
                return Convert.ChangeType(e.GetDouble() % 1 == 0 ? (object)e.GetInt64() : e.GetDouble(), type);
            }
            if (typeof(Object).IsAssignableFrom(type)) return current;
            if (type.IsArray)
            {
                if (e.ValueKind != JsonValueKind.Array) return current;
                Type et = type.GetElementType();
                Array a = Array.CreateInstance(et, e.GetArrayLength());
                int i = 0;
                foreach (JsonElement item in e.EnumerateArray()) a.SetValue(ReadValue(item, et, Default(et)), i++);
                return a;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                if (e.ValueKind != JsonValueKind.Array) return current;
                Type et = type.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(type);
                foreach (JsonElement item in e.EnumerateArray()) list.Add(ReadValue(item, et, Default(et)));
                return list;
            }
            if (e.ValueKind != JsonValueKind.Object) return current;
            return ReadObject(e, type);
        }

        static object Default(Type t)
        {
            return t.IsValueType ? Activator.CreateInstance(t) : null;
        }
    }
}
