// Stands in for the Unity engine: colliders (world bounds, a ray against one box, closest point) and the
// trigger callbacks the physics step sends: every fixed step, enabled colliders on active objects whose
// world bounds overlap get OnTriggerEnter once, OnTriggerStay on the following steps, OnTriggerExit on
// separation. A collider that is disabled, deactivated or destroyed leaves its contacts without Exit.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        internal bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;
                if (!IsLive) Physics.Forget(this);
            }
        }

        internal override bool IsLive { get { return _enabled && base.IsLive; } }

        // The collider's shape in local space, as a box (BoxCollider is the only kind there is).
        internal abstract Bounds LocalBox { get; }

        public Bounds bounds { get { return Physics.TransformBounds(transform, LocalBox); } }

        public Vector3 ClosestPointOnBounds(Vector3 position)
        {
            return bounds.ClosestPoint(position);
        }

        // Tests the ray against this collider only; the hit is where the ray enters the box. No hit
        // when the ray misses, the entry is beyond maxDistance, or the origin is inside the box.
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            if (!IsLive) return false;
            Transform t = transform;
            Vector3 o = t.InverseTransformPoint(ray.origin);
            Vector3 d = t.InverseTransformPoint(ray.origin + ray.direction) - o;
            Bounds box = LocalBox;
            Vector3 lo = Vector3.Min(box.min, box.max), hi = Vector3.Max(box.min, box.max);
            double tEnter = double.NegativeInfinity, tExit = double.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-12)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return false;
                    continue;
                }
                double t1 = (lo[i] - o[i]) / d[i];
                double t2 = (hi[i] - o[i]) / d[i];
                tEnter = Math.Max(tEnter, Math.Min(t1, t2));
                tExit = Math.Min(tExit, Math.Max(t1, t2));
            }
            if (tEnter > tExit || tEnter < 0 || tEnter > maxDistance) return false;
            hitInfo.point = ray.origin + ray.direction * (float)tEnter;
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        Vector3 _center = Vector3.zero;
        Vector3 _size = Vector3.one;

        public Vector3 center { get { return _center; } set { _center = value; } }
        public Vector3 size { get { return _size; } set { _size = value; } }

        internal override Bounds LocalBox { get { return new Bounds(_center, _size); } }
    }

    // Internal: bounds transforms and the trigger step (the game never calls UnityEngine.Physics).
    internal static class Physics
    {
        // Contacts of the last step, each pair in the order World keeps the colliders.
        static List<(Collider, Collider)> s_contacts = new List<(Collider, Collider)>();

        internal static void Reset()
        {
            s_contacts = new List<(Collider, Collider)>();
        }

        // World AABB of a local box seen through the transform.
        internal static Bounds TransformBounds(Transform t, Bounds local)
        {
            Vector3 min = local.min, max = local.max;
            Bounds result = new Bounds(t.TransformPoint(min), Vector3.zero);
            for (int i = 1; i < 8; i++)
            {
                Vector3 corner = new Vector3((i & 1) != 0 ? max.x : min.x, (i & 2) != 0 ? max.y : min.y, (i & 4) != 0 ? max.z : min.z);
                result.Encapsulate(t.TransformPoint(corner));
            }
            return result;
        }

        // A collider that stops being live loses its contacts at once (no Exit): live again, even
        // before the next step, it meets what it overlaps with a new Enter.
        internal static void Forget(Collider c)
        {
            s_contacts.RemoveAll(p => p.Item1 == c || p.Item2 == c);
        }

        internal static void RunTriggers()
        {
            List<Collider> live = new List<Collider>();
            List<Bounds> boxes = new List<Bounds>();
            foreach (Collider c in World.colliders)
            {
                if (!c.IsLive) continue;
                live.Add(c);
                boxes.Add(c.bounds);
            }
            List<(Collider, Collider)> current = new List<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    if (live[i]._gameObject != live[j]._gameObject && boxes[i].Intersects(boxes[j])) current.Add((live[i], live[j]));
                }
            }

            // Separated while both stay live: Exit. A contact whose collider went away is dropped.
            List<(Collider, Collider)> previous = s_contacts;
            s_contacts = new List<(Collider, Collider)>();
            foreach ((Collider a, Collider b) in previous)
            {
                if (!current.Contains((a, b)) && a.IsLive && b.IsLive) Send(a, b, 2);
            }
            foreach ((Collider a, Collider b) in current)
            {
                if (!a.IsLive || !b.IsLive) continue;
                s_contacts.Add((a, b));
                Send(a, b, previous.Contains((a, b)) ? 1 : 0);
            }
        }

        // kind 0 Enter, 1 Stay, 2 Exit; both sides hear about the other.
        static void Send(Collider a, Collider b, int kind)
        {
            SendTo(a, b, kind);
            if (b.IsLive || kind == 2) SendTo(b, a, kind);
        }

        // Trigger messages reach every script on the object, enabled or not (as in Unity).
        static void SendTo(Collider self, Collider other, int kind)
        {
            if (!self._gameObject.IsLive) return;
            object[] args = { other };
            foreach (Component c in self._gameObject._components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b == null || b._destroyed || !b._awoken) continue;
                Messages m = Messages.For(b.GetType());
                System.Reflection.MethodInfo method = kind == 0 ? m.OnTriggerEnter : kind == 1 ? m.OnTriggerStay : m.OnTriggerExit;
                if (method == null) continue;
                World.Invoke(b, method, method.GetParameters().Length == 0 ? null : args);
            }
        }
    }
}
