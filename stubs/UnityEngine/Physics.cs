// Stands in for the Unity engine: colliders (world bounds, a ray against one box, closest point) and the
// trigger callbacks the physics step sends: every fixed step, enabled colliders on active objects whose
// world bounds overlap get OnTriggerEnter once, OnTriggerStay on the following steps, OnTriggerExit on
// separation. A collider that is disabled, deactivated or destroyed leaves its contacts without Exit.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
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

        // The collider's shape in local space as a box; false when it has none.
        internal virtual bool LocalBox(out Vector3 center, out Vector3 size)
        {
            center = Vector3.zero;
            size = Vector3.zero;
            return false;
        }

        public Bounds bounds
        {
            get
            {
                Vector3 center, size;
                if (!LocalBox(out center, out size)) return new Bounds(transform.position, Vector3.zero);
                return Physics.TransformBounds(transform, new Bounds(center, size));
            }
        }

        public Vector3 ClosestPointOnBounds(Vector3 position)
        {
            return bounds.ClosestPoint(position);
        }

        // Tests the ray against this collider only; the hit is where the ray enters the box. No hit
        // when the ray misses, the entry is beyond maxDistance, or the origin is inside the box.
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 center, size;
            if (!IsLive || !LocalBox(out center, out size)) return false;
            Transform t = transform;
            Vector3 o = t.InverseTransformPoint(ray.origin);
            Vector3 d = t.InverseTransformPoint(ray.origin + ray.direction) - o;
            Vector3 half = new Vector3(Math.Abs(size.x), Math.Abs(size.y), Math.Abs(size.z)) * 0.5f;
            Vector3 lo = center - half, hi = center + half;
            double tEnter = double.NegativeInfinity, tExit = double.PositiveInfinity;
            int axis = -1;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-12)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return false;
                    continue;
                }
                double t1 = (lo[i] - o[i]) / d[i];
                double t2 = (hi[i] - o[i]) / d[i];
                if (t1 > t2)
                {
                    double tmp = t1; t1 = t2; t2 = tmp;
                }
                if (t1 > tEnter)
                {
                    tEnter = t1;
                    axis = i;
                }
                if (t2 < tExit) tExit = t2;
                if (tEnter > tExit) return false;
            }
            if (axis < 0 || tEnter < 0 || tEnter > maxDistance) return false;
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

        internal override bool LocalBox(out Vector3 center, out Vector3 size)
        {
            center = _center;
            size = _size;
            return true;
        }
    }

    // Internal: bounds transforms and the trigger step (the game never calls UnityEngine.Physics).
    internal static class Physics
    {
        // Contacts of the last step, as (lower instance id, higher instance id).
        static HashSet<(Collider, Collider)> s_contacts = new HashSet<(Collider, Collider)>();

        internal static void Reset()
        {
            s_contacts = new HashSet<(Collider, Collider)>();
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

        static (Collider, Collider) Key(Collider a, Collider b)
        {
            return a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a);
        }

        // A collider that stops being live loses its contacts at once (no Exit): live again, even
        // before the next step, it meets what it overlaps with a new Enter.
        internal static void Forget(Collider c)
        {
            s_contacts.RemoveWhere(p => p.Item1 == c || p.Item2 == c);
        }

        internal static void RunTriggers()
        {
            List<Collider> live = new List<Collider>();
            List<Bounds> boxes = new List<Bounds>();
            foreach (Collider c in World.colliders)
            {
                Vector3 center, size;
                if (!c.IsLive || !c.LocalBox(out center, out size)) continue;
                live.Add(c);
                boxes.Add(c.bounds);
            }

            // Sweep along x, then test the full overlap.
            int[] order = new int[live.Count];
            for (int i = 0; i < order.Length; i++) order[i] = i;
            Array.Sort(order, (p, q) => boxes[p].min.x.CompareTo(boxes[q].min.x));
            List<(int, int)> found = new List<(int, int)>();
            for (int oi = 0; oi < order.Length; oi++)
            {
                int i = order[oi];
                float maxX = boxes[i].max.x;
                for (int oj = oi + 1; oj < order.Length; oj++)
                {
                    int j = order[oj];
                    if (boxes[j].min.x > maxX) break;
                    if (live[i]._gameObject == live[j]._gameObject) continue;
                    if (boxes[i].Intersects(boxes[j])) found.Add(i < j ? (i, j) : (j, i));
                }
            }
            found.Sort();

            HashSet<(Collider, Collider)> current = new HashSet<(Collider, Collider)>();
            foreach ((int i, int j) in found) current.Add(Key(live[i], live[j]));

            // Separated while both stay live: Exit. A contact whose collider went away is dropped.
            List<(Collider, Collider)> ended = new List<(Collider, Collider)>();
            foreach (var pair in s_contacts)
            {
                if (!current.Contains(pair)) ended.Add(pair);
            }
            ended.Sort((p, q) => p.Item1.GetInstanceID() != q.Item1.GetInstanceID()
                ? p.Item1.GetInstanceID().CompareTo(q.Item1.GetInstanceID())
                : p.Item2.GetInstanceID().CompareTo(q.Item2.GetInstanceID()));
            HashSet<(Collider, Collider)> previous = s_contacts;
            s_contacts = new HashSet<(Collider, Collider)>();
            foreach (var pair in ended)
            {
                if (pair.Item1.IsLive && pair.Item2.IsLive) Send(pair.Item1, pair.Item2, 2);
            }
            foreach ((int i, int j) in found)
            {
                Collider a = live[i], b = live[j];
                if (!a.IsLive || !b.IsLive) continue;
                var key = Key(a, b);
                s_contacts.Add(key);
                Send(a, b, previous.Contains(key) ? 1 : 0);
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
            if (self._gameObject == null || !self._gameObject.IsLive) return;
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
