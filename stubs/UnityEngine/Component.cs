// Stands in for the Unity engine: Component and Behaviour (the enabled flag that gates messages).
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject _gameObject;
        // Set while Destroy(component) runs its OnDisable/OnDestroy calls.
        internal bool _removing;

        public GameObject gameObject { get { return _gameObject; } }

        public Transform transform { get { return _gameObject != null ? _gameObject._transform : null; } }

        internal override string GetName() { return _gameObject != null ? _gameObject.name : base.GetName(); }

        internal override void SetName(string value)
        {
            if (_gameObject != null) _gameObject.name = value;
            else base.SetName(value);
        }

        public string tag
        {
            get { return _gameObject.tag; }
            set { _gameObject.tag = value; }
        }

        public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }
        public Component GetComponent(string type) { return _gameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return _gameObject.GetComponents<T>(); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            _gameObject.SendMessage(methodName, value, options);
        }


        // Instantiate hook for engine components whose state is more than plain fields.
        internal virtual void AfterClone(Component source, Func<Object, Object> remap) { }

        // Live: on an object that receives messages, and (for behaviours, colliders, renderers) enabled.
        internal virtual bool IsLive
        {
            get { return !_destroyed && !_removing && _gameObject != null && _gameObject.IsLive; }
        }
    }

    public class Behaviour : Component
    {
        internal bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                World.RefreshComponent(this);
            }
        }

        internal override bool IsLive { get { return _enabled && base.IsLive; } }
    }
}
