// Stands in for the Unity engine: GameObject (components, activation, tags, layers, lookup by name/tag,
// SendMessage) and LayerMask.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal Transform _transform;
        internal bool _activeSelf = true;
        internal bool _dontDestroyOnLoad;
        // A prefab made by EngineHost.CreatePrefab: outside the scene, gets no messages.
        internal bool _isAsset;
        // Set while the end-of-frame destroy runs its OnDisable/OnDestroy calls.
        internal bool _beingDestroyed;
        string _tag = "Untagged";
        int _layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false)
        {
            World.AddRoot(this);
        }

        // Used by Instantiate and EngineHost.CreatePrefab: no root registration yet.
        internal GameObject(string name, bool rectTransform)
        {
            base.SetName(name);
            _transform = rectTransform ? new RectTransform() : new Transform();
            _transform._gameObject = this;
            _components.Add(_transform);
        }

        public Transform transform { get { return _transform; } }
        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return _activeSelf; } }

        public string tag
        {
            get { return _tag; }
            // Any string is kept as the tag here, and null becomes Untagged. Unity instead throws
            // when the tag is not defined in the project's tag list.
            set { _tag = value ?? "Untagged"; }
        }

        public int layer
        {
            get { return _layer; }
            // Any int is stored here. Unity accepts only layers 0 to 31 and logs an error for
            // other values.
            set { _layer = value; }
        }

        // Receives messages: in the scene, active in the hierarchy, not on its way out.
        internal bool IsLive
        {
            get
            {
                if (_destroyed) return false;
                Transform t = _transform;
                while (true)
                {
                    GameObject g = t._gameObject;
                    if (!g._activeSelf || g._beingDestroyed) return false;
                    if (t._parent == null) return !g._isAsset;
                    t = t._parent;
                }
            }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            _activeSelf = value;
            World.RefreshActivation(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return _transform;
            if (componentType == typeof(RectTransform))
            {
                if (!(_transform is RectTransform)) ReplaceTransform(new RectTransform());
                return _transform;
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c._gameObject = this;
            _components.Add(c);
            World.ComponentAdded(c);
            World.RefreshComponent(c);
            return c;
        }

        void ReplaceTransform(Transform replacement)
        {
            Transform old = _transform;
            replacement._gameObject = this;
            replacement._localPosition = old._localPosition;
            replacement._localRotation = old._localRotation;
            replacement._localScale = old._localScale;
            replacement._parent = old._parent;
            replacement._children.AddRange(old._children);
            foreach (Transform child in old._children) child._parent = replacement;
            if (old._parent != null)
            {
                int index = old._parent._children.IndexOf(old);
                old._parent._children[index] = replacement;
            }
            _components[0] = replacement;
            _transform = replacement;
            old._destroyed = true;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            for (int i = 0; i < _components.Count; i++)
            {
                Component c = _components[i];
                if (type.IsInstanceOfType(c) && !c._destroyed) return c;
            }
            return null;
        }

        // The component whose runtime type has this name (the game reads class names from data).
        public Component GetComponent(string type)
        {
            for (int i = 0; i < _components.Count; i++)
            {
                Component c = _components[i];
                if (!c._destroyed && c.GetType().Name == type) return c;
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            for (int i = 0; i < _components.Count; i++)
            {
                Component c = _components[i];
                if (c is T && !c._destroyed) found.Add((T)(object)c);
            }
            return found.ToArray();
        }

        // The game only sends with DontRequireReceiver: no receiver is no error.
        internal void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!IsLive) return;
            foreach (Component c in _components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb._destroyed) continue;
                MethodInfo m = Messages.FindForArgument(mb.GetType(), methodName, value);
                if (m != null) World.Invoke(mb, m, m.GetParameters().Length == 0 ? null : new object[] { value });
            }
        }

        // The first active object in the scene with this name.
        public static GameObject Find(string name)
        {
            // Only the object's own name is compared. Unity also reads a name containing '/' as a
            // path through the hierarchy, which this stub never does.
            foreach (GameObject go in World.LiveObjects())
            {
                if (go.name == name) return go;
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that no live object carries gives null here, even where Unity would throw
            // because the tag is not defined.
            foreach (GameObject go in World.LiveObjects())
            {
                if (go._tag == tag) return go;
            }
            return null;
        }

    }

    public struct LayerMask
    {
        // Unity's built-in layers, plus the game's own layers at fixed indices.
        static readonly string[] s_layerNames =
        {
            "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null,
            "BigLevel",
        };

        public static int NameToLayer(string layerName)
        {
            return Array.IndexOf(s_layerNames, layerName);
        }
    }
}
