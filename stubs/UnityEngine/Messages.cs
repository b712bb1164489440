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

        // The most derived (non-generic) method with this name that accept takes.
        static MethodInfo Search(Type type, string name, Func<MethodInfo, ParameterInfo[], bool> accept)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Flags))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition && accept(m, m.GetParameters())) return m;
                }
            }
            return null;
        }

        // A message taking no parameter or one parameter that accepts argType (argType null: no parameter only).
        static MethodInfo Find(Type type, string name, Type argType)
        {
            return Search(type, name, (m, ps) => ps.Length == 0
                || (argType != null && ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(argType)));
        }

        // SendMessage: a method named name that can take value (or takes nothing).
        public static MethodInfo FindForArgument(Type type, string name, object value)
        {
            Type argType = value == null ? typeof(object) : value.GetType();
            var key = (type, name, argType);
            MethodInfo found;
            if (!s_byName.TryGetValue(key, out found))
            {
                found = Search(type, name, (m, ps) => ps.Length == 0
                    || (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsAssignableFrom(argType))));
                s_byName[key] = found;
            }
            return found;
        }

        // StartCoroutine(string, object): an IEnumerator method of that name with at most one parameter.
        public static MethodInfo FindCoroutineMethod(Type type, string name)
        {
            return Search(type, name, (m, ps) => typeof(IEnumerator).IsAssignableFrom(m.ReturnType) && ps.Length <= 1);
        }
    }
}
