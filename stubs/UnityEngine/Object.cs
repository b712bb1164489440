// Stands in for the Unity engine: UnityEngine.Object, the base of every engine object. A destroyed object
// compares equal to null; Destroy acts at the end of the frame; Instantiate deep-copies (see Clone.cs).
using System;

namespace UnityEngine
{
    public class Object
    {
        static int s_nextInstanceId;

        int _instanceId;
        string _name = "";
        // Set once the object is really destroyed (end of frame, scene switch, EngineHost.Reset).
        internal bool _destroyed;

        public Object()
        {
            _instanceId = ++s_nextInstanceId;
        }

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName() { return _name; }
        internal virtual void SetName(string value) { _name = value; }

        public int GetInstanceID() { return _instanceId; }

        public override int GetHashCode() { return _instanceId; }

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object)) return false;
            return CompareObjects(this, (Object)other);
        }

        static bool IsGone(Object o)
        {
            return (object)o == null || o._destroyed;
        }

        static bool CompareObjects(Object lhs, Object rhs)
        {
            bool lhsGone = IsGone(lhs);
            bool rhsGone = IsGone(rhs);
            if (lhsGone && rhsGone) return true;
            if (lhsGone || rhsGone) return false;
            return ReferenceEquals(lhs, rhs);
        }

        public static bool operator ==(Object x, Object y) { return CompareObjects(x, y); }
        public static bool operator !=(Object x, Object y) { return !CompareObjects(x, y); }
        public static implicit operator bool(Object exists) { return !IsGone(exists); }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public static void Destroy(Object obj)
        {
            if (IsGone(obj)) return;
            World.QueueDestroy(obj);
        }

        public static void DestroyObject(Object obj) { Destroy(obj); }

        public static Object Instantiate(Object original)
        {
            return Cloner.Instantiate(original, null, null);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Instantiate(original, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Cloner.Instantiate(original, position, rotation);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            if (IsGone(target)) return;
            GameObject go = target as GameObject;
            if (go == null && target is Component) go = ((Component)target).gameObject;
            // Only roots are kept across loads: the mark does nothing on a child.
            if (go != null) go._dontDestroyOnLoad = true;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)Activator.CreateInstance(typeof(T), true);
        }
    }

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public sealed class SerializeField : Attribute
    {
    }

    /// <summary>
    /// Only DontRequireReceiver (1) is defined here; Unity's enum also has RequireReceiver (0).
    /// </summary>
    public enum SendMessageOptions
    {
        DontRequireReceiver = 1,
    }
}
