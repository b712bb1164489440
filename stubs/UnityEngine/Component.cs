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

        public Transform transform { get { return _gameObject._transform; } }

        internal override string GetName() { return _gameObject.name; }
        internal override void SetName(string value) { _gameObject.name = value; }

        public string tag
        {
            get { return _gameObject.tag; }
            set { _gameObject.tag = value; }
        }

        public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return _gameObject.GetComponents<T>(); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            _gameObject.SendMessage(methodName, value, options);
        }

        // Instantiate hook for engine components whose state is more than plain fields.
        internal virtual void AfterClone(Component source) { }

        // On an object that receives messages (enabled or not); a behaviour's coroutines run while this holds.
        internal bool OnLiveObject { get { return !_destroyed && !_removing && _gameObject.IsLive; } }

        // Live: on an object that receives messages, and (for behaviours and colliders) enabled.
        internal virtual bool IsLive { get { return OnLiveObject; } }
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
