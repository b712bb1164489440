// Stands in for the Unity engine: Transform (local/world pose through parents, parenting, sibling order,
// lookup of children by name or path) and RectTransform (plain stored layout values).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Only part of Unity's Transform: there is no Rotate, LookAt, forward/up/right or sibling
    /// index access. TransformPoint, InverseTransformPoint and lossyScale are internal here, while
    /// Unity makes them public.
    /// </summary>
    public class Transform : Component
    {
        internal Vector3 _localPosition;
        internal Quaternion _localRotation = Quaternion.identity;
        internal Vector3 _localScale = Vector3.one;
        internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();

        internal Transform() { }

        // ---- local pose ----

        public Vector3 localPosition
        {
            get { return _localPosition; }
            set { _localPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return _localRotation; }
            set { _localRotation = Normalized(value); }
        }

        public Vector3 localScale
        {
            get { return _localScale; }
            set { _localScale = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return _localRotation.eulerAngles; }
            set { _localRotation = Quaternion.Euler(value); }
        }

        // ---- world pose ----

        public Vector3 position
        {
            get { return _parent == null ? _localPosition : _parent.TransformPoint(_localPosition); }
            set { _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
            set { _localRotation = Normalized(_parent == null ? value : Quaternion.Inverse(_parent.rotation) * value); }
        }

        // Like Unity, a rotation given to a transform is normalized (a zero one becomes identity).
        static Quaternion Normalized(Quaternion q)
        {
            float n = (float)System.Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return n > 1e-6f ? new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n) : Quaternion.identity;
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        internal Vector3 lossyScale
        {
            get { return _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); }
        }

        internal Vector3 TransformPoint(Vector3 position)
        {
            Vector3 p = _localPosition + _localRotation * Vector3.Scale(_localScale, position);
            return _parent == null ? p : _parent.TransformPoint(p);
        }

        internal Vector3 InverseTransformPoint(Vector3 position)
        {
            Vector3 p = _parent == null ? position : _parent.InverseTransformPoint(position);
            p = Quaternion.Inverse(_localRotation) * (p - _localPosition);
            return new Vector3(Divide(p.x, _localScale.x), Divide(p.y, _localScale.y), Divide(p.z, _localScale.z));
        }

        static float Divide(float v, float s) { return s == 0f ? 0f : v / s; }

        // Moves in local space (Space.Self): along the object's own axes, scale ignored.
        public void Translate(Vector3 translation) { position = position + rotation * translation; }

        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

        // ---- hierarchy ----

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform parent) { SetParent(parent, true); }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if ((object)parent == (object)_parent) return;
            Vector3 worldPos = position;
            Quaternion worldRot = rotation;
            Vector3 worldScale = lossyScale;

            if (_parent != null) _parent._children.Remove(this);
            else World.RemoveRoot(_gameObject);
            _parent = parent;
            if (parent != null) parent._children.Add(this);
            else World.AddRoot(_gameObject);

            if (worldPositionStays)
            {
                position = worldPos;
                rotation = worldRot;
                Vector3 ps = parent == null ? Vector3.one : parent.lossyScale;
                _localScale = new Vector3(Divide(worldScale.x, ps.x), Divide(worldScale.y, ps.y), Divide(worldScale.z, ps.z));
            }
            World.RefreshActivation(_gameObject);
        }

        public int childCount { get { return _children.Count; } }

        public Transform GetChild(int index)
        {
            // An index out of range throws the list's ArgumentOutOfRangeException here, while
            // Unity throws its own exception.
            return _children[index];
        }

        public void SetAsLastSibling()
        {
            // On a root transform this stub does nothing, unlike Unity, which moves a root object
            // to the end of its scene's root order.
            if (_parent == null) return;
            _parent._children.Remove(this);
            _parent._children.Add(this);
        }

        // A child by exact name, or a '/'-separated path below this transform; inactive children count.
        public Transform Find(string name)
        {
            if (name == null) return null;
            Transform current = this;
            foreach (string part in name.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (Transform child in current._children)
                {
                    if (!child._destroyed && child.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null) return null;
                current = next;
            }
            return current;
        }

        public Transform FindChild(string name) { return Find(name); }
    }

    public sealed class RectTransform : Transform
    {
        internal Vector2 _anchorMin = new Vector2(0.5f, 0.5f);
        internal Vector2 _anchorMax = new Vector2(0.5f, 0.5f);
        internal Vector2 _sizeDelta = new Vector2(100f, 100f);
        internal Vector2 _pivot = new Vector2(0.5f, 0.5f);

        internal RectTransform() { }

        public Vector2 anchorMin { get { return _anchorMin; } set { _anchorMin = value; } }
        public Vector2 anchorMax { get { return _anchorMax; } set { _anchorMax = value; } }
        public Vector2 sizeDelta { get { return _sizeDelta; } set { _sizeDelta = value; } }
        public Vector2 pivot { get { return _pivot; } set { _pivot = value; } }

        // The pivot's offset from the anchor reference point, kept in localPosition x/y as Unity does.
        public Vector2 anchoredPosition
        {
            get
            {
                Vector2 anchorRef = AnchorReference();
                return new Vector2(_localPosition.x - anchorRef.x, _localPosition.y - anchorRef.y);
            }
            set
            {
                Vector2 anchorRef = AnchorReference();
                _localPosition = new Vector3(value.x + anchorRef.x, value.y + anchorRef.y, _localPosition.z);
            }
        }

        // offsetMin/offsetMax: corners of the rect relative to the anchors.
        public Vector2 offsetMin
        {
            get { return anchoredPosition - Vector2.Scale(_sizeDelta, _pivot); }
            set
            {
                Vector2 offset = value - (anchoredPosition - Vector2.Scale(_sizeDelta, _pivot));
                _sizeDelta = _sizeDelta - offset;
                anchoredPosition = anchoredPosition + Vector2.Scale(offset, Vector2.one - _pivot);
            }
        }

        public Vector2 offsetMax
        {
            get { return anchoredPosition + Vector2.Scale(_sizeDelta, Vector2.one - _pivot); }
            set
            {
                Vector2 offset = value - (anchoredPosition + Vector2.Scale(_sizeDelta, Vector2.one - _pivot));
                _sizeDelta = _sizeDelta + offset;
                anchoredPosition = anchoredPosition + Vector2.Scale(offset, _pivot);
            }
        }

        public Rect rect
        {
            get
            {
                Vector2 size = _sizeDelta;
                RectTransform p = _parent as RectTransform;
                if (p != null)
                {
                    Rect pr = p.rect;
                    size = size + new Vector2((_anchorMax.x - _anchorMin.x) * pr.width, (_anchorMax.y - _anchorMin.y) * pr.height);
                }
                return new Rect(-_pivot.x * size.x, -_pivot.y * size.y, size.x, size.y);
            }
        }

        // Where anchoredPosition (0,0) sits in the parent's local space.
        Vector2 AnchorReference()
        {
            RectTransform p = _parent as RectTransform;
            if (p == null) return Vector2.zero;
            Rect pr = p.rect;
            float ax = Mathf.Lerp(_anchorMin.x, _anchorMax.x, _pivot.x);
            float ay = Mathf.Lerp(_anchorMin.y, _anchorMax.y, _pivot.y);
            return new Vector2(pr.x + ax * pr.width, pr.y + ay * pr.height);
        }
    }
}
