// Stands in for the Unity engine: how the engine finds a script's messages (Awake, Start, Update, ...)
// by name on the runtime type, whatever their access level, including those declared in base classes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal sealed class Messages
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static readonly Dictionary<Type, Messages> s_cache = new Dictionary<Type, Messages>();
        static readonly Dictionary<(Type, string, Type), MethodInfo> s_byName = new Dictionary<(Type, string, Type), MethodInfo>();

        public MethodInfo Awake, Start, Update, FixedUpdate, LateUpdate, OnEnable, OnDisable, OnDestroy;
        public MethodInfo OnTriggerEnter, OnTriggerStay, OnTriggerExit;

        public static Messages For(Type type)
        {
            Messages m;
            if (!s_cache.TryGetValue(type, out m))
            {
                m = new Messages();
                m.Awake = Find(type, "Awake", null);
                m.Start = Find(type, "Start", null);
                m.Update = Find(type, "Update", null);
                m.FixedUpdate = Find(type, "FixedUpdate", null);
                m.LateUpdate = Find(type, "LateUpdate", null);
                m.OnEnable = Find(type, "OnEnable", null);
                m.OnDisable = Find(type, "OnDisable", null);
                m.OnDestroy = Find(type, "OnDestroy", null);
                m.OnTriggerEnter = Find(type, "OnTriggerEnter", typeof(Collider));
                m.OnTriggerStay = Find(type, "OnTriggerStay", typeof(Collider));
                m.OnTriggerExit = Find(type, "OnTriggerExit", typeof(Collider));
                s_cache[type] = m;
            }
            return m;
        }

        // A method with this name taking no parameter or one parameter that accepts argType
        // (argType null: no parameter only). The most derived declaration wins.
        static MethodInfo Find(Type type, string name, Type argType)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Flags))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0) return m;
                    if (argType != null && ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(argType)) return m;
                }
            }
            return null;
        }

        // SendMessage: a method named name that can take value (or takes nothing).
        public static MethodInfo FindForArgument(Type type, string name, object value)
        {
            Type argType = value == null ? typeof(object) : value.GetType();
            var key = (type, name, argType);
            MethodInfo found;
            if (s_byName.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(object) && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Flags))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0
                        || (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsAssignableFrom(argType))))
                    {
                        found = m;
                        break;
                    }
                }
            }
            s_byName[key] = found;
            return found;
        }

        // StartCoroutine(string, object): an IEnumerator method of that name with at most one parameter.
        public static MethodInfo FindCoroutineMethod(Type type, string name)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Flags))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition && typeof(IEnumerator).IsAssignableFrom(m.ReturnType)
                        && m.GetParameters().Length <= 1)
                        return m;
                }
            }
            return null;
        }
    }
}
