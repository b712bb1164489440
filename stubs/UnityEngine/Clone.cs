// Stands in for the Unity engine: Instantiate. The copy of a GameObject takes its children and every
// component; script fields are copied by Unity's serialization rules (public or [SerializeField], not
// static/readonly/[NonSerialized]; primitives, strings, enums, engine structs, Object references,
// [Serializable] classes and structs (null becomes a new instance, nesting stops at depth 7), arrays and
// List<T> of those (null becomes empty)); references to objects inside the copied hierarchy point to
// the copies; other fields keep their initializers. The copy is a root named "<name>(Clone)"; when it
// is active, Awake and OnEnable run inside the call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

#pragma warning disable SYSLIB0050 // the serialization flags say what Unity serializes

namespace UnityEngine
{
    /// <summary>
    /// Instantiate copies a GameObject hierarchy in two passes. First, CreateShells walks the
    /// source tree depth-first, skipping destroyed children and components. For each object it
    /// makes a new GameObject with its own transform and a new instance of every remaining
    /// component type. It records each source object, transform and component against its copy in a
    /// map keyed by reference. Second, each component pair has its fields copied through a remap
    /// that swaps any mapped reference for its copy, and then its AfterClone runs.
    /// World.ComponentAdded is called only after every pair is copied. Fields declared in the
    /// engine assembly are copied as values, with arrays cloned and Object references remapped; the
    /// game's fields follow IsSerialized and CopySerialized. The field lists for each type are
    /// cached in two static dictionaries. Objects that are not on a GameObject go through
    /// CloneAsset, which copies their fields without remapping.
    /// </summary>
    internal static class Cloner
    {
        const BindingFlags FieldFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        const int MaxDepth = 7;
        static readonly Assembly s_engine = typeof(Object).Assembly;

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject;
            if (go == null && original is Component) go = ((Component)original).gameObject;
            if (go == null) return CloneAsset(original, true);

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject clone = CreateShells(go, null, map, pairs);
            Func<Object, Object> remap = o =>
            {
                Object c;
                return o != null && map.TryGetValue(o, out c) ? c : o;
            };
            foreach (KeyValuePair<Component, Component> p in pairs)
            {
                CopyFields(p.Key, p.Value, remap);
                p.Value.AfterClone(p.Key);
            }
            foreach (KeyValuePair<Component, Component> p in pairs) World.ComponentAdded(p.Value);

            clone.name = go.name + "(Clone)";
            Transform src = go.transform, dst = clone.transform;
            World.AddRoot(clone);
            dst._localPosition = src.position;
            dst._localRotation = src.rotation;
            if (position.HasValue)
            {
                dst.position = position.Value;
                dst.rotation = rotation.Value;
            }
            World.RefreshActivation(clone);
            return map[original];
        }

        static GameObject CreateShells(GameObject s, Transform parentClone, Dictionary<Object, Object> map,
            List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject d = new GameObject(s.name, s._transform is RectTransform);
            d._activeSelf = s._activeSelf;
            d.tag = s.tag;
            d.layer = s.layer;
            map[s] = d;
            map[s._transform] = d._transform;
            Transform st = s._transform, dt = d._transform;
            dt._localPosition = st._localPosition;
            dt._localRotation = st._localRotation;
            dt._localScale = st._localScale;
            RectTransform srt = st as RectTransform;
            if (srt != null)
            {
                RectTransform drt = (RectTransform)dt;
                drt._anchorMin = srt._anchorMin;
                drt._anchorMax = srt._anchorMax;
                drt._sizeDelta = srt._sizeDelta;
                drt._pivot = srt._pivot;
            }
            foreach (Component c in s._components)
            {
                if (c == (object)st || c._destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy._gameObject = d;
                d._components.Add(copy);
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            if (parentClone != null)
            {
                dt._parent = parentClone;
                parentClone._children.Add(dt);
            }
            foreach (Transform child in st._children)
            {
                if (!child._destroyed) CreateShells(child._gameObject, dt, map, pairs);
            }
            return d;
        }

        static readonly Dictionary<Type, FieldInfo[]> s_objectFields = new Dictionary<Type, FieldInfo[]>();
        static readonly Dictionary<Type, FieldInfo[]> s_customFields = new Dictionary<Type, FieldInfo[]>();

        // The fields Instantiate copies on an engine Object (component or asset), up to the engine's
        // own bookkeeping (Object, Component, MonoBehaviour): every field of engine classes, the
        // serialized fields of the game's classes.
        static FieldInfo[] ObjectFields(Type type)
        {
            FieldInfo[] fields;
            if (s_objectFields.TryGetValue(type, out fields)) return fields;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour)) continue;
                bool engine = t.Assembly == s_engine;
                foreach (FieldInfo f in t.GetFields(FieldFlags))
                {
                    if (!f.IsLiteral && (engine || IsSerialized(f))) list.Add(f);
                }
            }
            fields = list.ToArray();
            s_objectFields[type] = fields;
            return fields;
        }

        // The serialized fields of a [Serializable] class or struct, base classes included.
        static FieldInfo[] CustomFields(Type type)
        {
            FieldInfo[] fields;
            if (s_customFields.TryGetValue(type, out fields)) return fields;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type k = type; k != null && k != typeof(object) && k != typeof(ValueType); k = k.BaseType)
            {
                foreach (FieldInfo f in k.GetFields(FieldFlags))
                {
                    if (IsSerialized(f)) list.Add(f);
                }
            }
            fields = list.ToArray();
            s_customFields[type] = fields;
            return fields;
        }

        static void CopyFields(Object src, Object dst, Func<Object, Object> remap)
        {
            foreach (FieldInfo f in ObjectFields(src.GetType()))
            {
                if (f.DeclaringType.Assembly == s_engine) f.SetValue(dst, CopyEngineValue(f.GetValue(src), remap));
                else f.SetValue(dst, CopySerialized(f.GetValue(src), f.FieldType, 0, remap));
            }
        }

        static object CopyEngineValue(object value, Func<Object, Object> remap)
        {
            if (value == null) return null;
            Object o = value as Object;
            if (o != null) return remap(o);
            Array a = value as Array;
            if (a != null)
            {
                Array copy = (Array)a.Clone();
                if (!a.GetType().GetElementType().IsValueType)
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyEngineValue(a.GetValue(i), remap), i);
                return copy;
            }
            return value;
        }

        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) return false;
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) return false;
            return IsSerializableType(f.FieldType, true);
        }

        static bool IsSerializableType(Type t, bool allowCollection)
        {
            if (t.IsPrimitive) return t != typeof(IntPtr) && t != typeof(UIntPtr);
            if (t == typeof(string) || t.IsEnum) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsValueType && t.Assembly == s_engine) return true;
            if (t.IsArray)
                return allowCollection && t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType(), false);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return allowCollection && IsSerializableType(t.GetGenericArguments()[0], false);
            return IsCustomSerializable(t);
        }

        static bool IsCustomSerializable(Type t)
        {
            if (t.IsGenericType || t.IsAbstract || t.IsInterface || t.IsPointer) return false;
            if ((t.Attributes & TypeAttributes.Serializable) == 0) return false;
            if (typeof(Delegate).IsAssignableFrom(t)) return false;
            return t.Assembly != s_engine && !t.Assembly.GetName().Name.StartsWith("System", StringComparison.Ordinal);
        }

        static object CopySerialized(object value, Type t, int depth, Func<Object, Object> remap)
        {
            if (t.IsPrimitive || t == typeof(string) || t.IsEnum) return value;
            if (typeof(Object).IsAssignableFrom(t)) return value == null ? null : remap((Object)value);
            if (t.IsValueType && t.Assembly == s_engine) return value;
            if (t.IsArray)
            {
                Type et = t.GetElementType();
                Array src = value as Array;
                int n = src == null ? 0 : src.Length;
                Array a = Array.CreateInstance(et, n);
                for (int i = 0; i < n; i++) a.SetValue(CopySerialized(src.GetValue(i), et, depth, remap), i);
                return a;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = t.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(t);
                IList src = value as IList;
                if (src != null)
                    foreach (object e in src) list.Add(CopySerialized(e, et, depth, remap));
                return list;
            }
            // A [Serializable] class or struct: a fresh instance (initializers run), serialized fields copied.
            if (depth >= MaxDepth) return t.IsValueType ? Activator.CreateInstance(t) : null;
            object copy = NewInstance(t);
            foreach (FieldInfo f in CustomFields(t))
            {
                object v = value == null ? null : f.GetValue(value);
                f.SetValue(copy, CopySerialized(v, f.FieldType, depth + 1, remap));
            }
            return copy;
        }

        static object NewInstance(Type t)
        {
            if (t.IsValueType) return Activator.CreateInstance(t);
            try
            {
                return Activator.CreateInstance(t, true);
            }
            catch (MissingMethodException)
            {
                return RuntimeHelpers.GetUninitializedObject(t);
            }
        }

        // Copies an object that is not part of a GameObject (the game instantiates its ScriptableObjects).
        internal static Object CloneAsset(Object original, bool renameClone)
        {
            Object copy = (Object)NewInstance(original.GetType());
            CopyFields(original, copy, o => o);
            copy.name = renameClone ? original.name + "(Clone)" : original.name;
            return copy;
        }
    }
}
