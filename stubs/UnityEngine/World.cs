// Stands in for the Unity engine: the player's world and its frame loop (internal). It keeps the root
// objects, the scripts that have woken, pending destroys, and runs one frame in Unity's order:
// Start (pending), FixedUpdate steps each followed by trigger callbacks, Update, coroutines, animators,
// LateUpdate, end-of-frame coroutines, destroys, scene loads.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class World
    {
        static readonly List<GameObject> s_roots = new List<GameObject>();
        static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> s_pendingStart = new List<MonoBehaviour>();
        internal static readonly List<Animator> animators = new List<Animator>();
        internal static readonly List<Collider> colliders = new List<Collider>();
        internal static readonly List<Camera> cameras = new List<Camera>();
        static readonly List<Object> s_pendingDestroy = new List<Object>();

        // Stamps that order coroutine waits against the phases of the frame.
        internal static long stamp;
        internal static long updateStamp;
        internal static long endStamp;
        internal static bool inFrame;

        // ---- roots and lookup ----

        internal static void AddRoot(GameObject go)
        {
            if (!s_roots.Contains(go)) s_roots.Add(go);
        }

        internal static void RemoveRoot(GameObject go)
        {
            s_roots.Remove(go);
        }

        // Every object of the scene that is active in the hierarchy, depth first from the roots.
        internal static IEnumerable<GameObject> LiveObjects()
        {
            foreach (GameObject root in s_roots)
            {
                if (!root.IsLive) continue;
                foreach (GameObject go in LiveBelow(root)) yield return go;
            }
        }

        static IEnumerable<GameObject> LiveBelow(GameObject go)
        {
            yield return go;
            foreach (Transform child in go._transform._children)
            {
                GameObject c = child._gameObject;
                if (c._destroyed || !c._activeSelf || c._beingDestroyed) continue;
                foreach (GameObject d in LiveBelow(c)) yield return d;
            }
        }

        // ---- components and activation ----

        internal static void ComponentAdded(Component c)
        {
            if (c is Animator) animators.Add((Animator)c);
            if (c is Collider) colliders.Add((Collider)c);
            if (c is Camera) cameras.Add((Camera)c);
        }

        // After an object's active state or parent changed: wake, enable or disable what is below it.
        internal static void RefreshActivation(GameObject go)
        {
            if (go._destroyed) return;
            foreach (Component c in go._components.ToArray()) RefreshComponent(c);
            foreach (Transform child in go._transform._children.ToArray()) RefreshActivation(child._gameObject);
        }

        internal static void RefreshComponent(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null)
            {
                RefreshBehaviour(b);
                return;
            }
            Animator a = c as Animator;
            if (a != null) a.RefreshLive();
            Collider col = c as Collider;
            if (col != null && !col.IsLive) Physics.Forget(col);
        }

        static void RefreshBehaviour(MonoBehaviour b)
        {
            if (b._destroyed) return;
            bool live = b.OnLiveObject;
            if (live && !b._awoken)
            {
                b._awoken = true;
                s_behaviours.Add(b);
                Invoke(b, Messages.For(b.GetType()).Awake, null);
                live = b.OnLiveObject;
            }
            bool wantEnabled = live && b._enabled;
            if (wantEnabled && !b._enabledCalled)
            {
                b._enabledCalled = true;
                if (!b._started) s_pendingStart.Add(b);
                Invoke(b, Messages.For(b.GetType()).OnEnable, null);
            }
            else if (!wantEnabled && b._enabledCalled)
            {
                b._enabledCalled = false;
                Invoke(b, Messages.For(b.GetType()).OnDisable, null);
            }
            if (!b.OnLiveObject) Coroutines.StopAll(b);
        }

        // Calls a script message; like Unity, an exception is logged and the frame goes on.
        internal static void Invoke(MonoBehaviour target, MethodInfo method, object[] args)
        {
            if (method == null) return;
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        // ---- destroy ----

        internal static void QueueDestroy(Object obj)
        {
            if (!s_pendingDestroy.Contains(obj)) s_pendingDestroy.Add(obj);
        }

        // End of frame; what OnDestroy destroys in turn goes in the same frame.
        internal static void ProcessDestroys()
        {
            for (int pass = 0; pass < 16 && s_pendingDestroy.Count > 0; pass++)
            {
                Object[] due = s_pendingDestroy.ToArray();
                s_pendingDestroy.Clear();
                foreach (Object obj in due) DestroyNow(obj);
            }
            s_behaviours.RemoveAll(b => b._destroyed);
            animators.RemoveAll(a => a._destroyed);
            colliders.RemoveAll(c => c._destroyed);
            cameras.RemoveAll(c => c._destroyed);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                DestroyGameObject(go);
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            Component c = obj as Component;
            if (c != null)
            {
                DestroyComponent(c);
                return;
            }
            obj._destroyed = true;
        }

        static void CollectSubtree(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (Transform child in go._transform._children) CollectSubtree(child._gameObject, into);
        }

        static void MarkDestroyed(List<GameObject> all)
        {
            foreach (GameObject g in all)
            {
                g._destroyed = true;
                foreach (Component c in g._components) c._destroyed = true;
            }
        }

        static void DestroyGameObject(GameObject go)
        {
            if (go._destroyed || go._beingDestroyed) return;
            List<GameObject> all = new List<GameObject>();
            CollectSubtree(go, all);
            foreach (GameObject g in all) g._beingDestroyed = true;
            // OnDisable for what was enabled, then OnDestroy for what had woken.
            RefreshActivation(go);
            foreach (GameObject g in all)
            {
                foreach (Component c in g._components.ToArray())
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b != null && b._awoken && !b._destroyed)
                        Invoke(b, Messages.For(b.GetType()).OnDestroy, null);
                }
            }
            Transform parent = go._transform._parent;
            if (parent != null) parent._children.Remove(go._transform);
            else RemoveRoot(go);
            MarkDestroyed(all);
        }

        static void DestroyComponent(Component c)
        {
            if (c._destroyed || c._removing) return;
            c._removing = true;
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null)
            {
                RefreshBehaviour(b);
                if (b._awoken) Invoke(b, Messages.For(b.GetType()).OnDestroy, null);
            }
            c._gameObject._components.Remove(c);
            c._destroyed = true;
        }

        // ---- the frame ----

        internal static void RunPendingStarts()
        {
            for (int pass = 0; pass < 64 && s_pendingStart.Count > 0; pass++)
            {
                MonoBehaviour[] batch = s_pendingStart.ToArray();
                s_pendingStart.Clear();
                foreach (MonoBehaviour b in batch)
                {
                    if (b._destroyed || b._started || !b._enabledCalled) continue;
                    b._started = true;
                    Invoke(b, Messages.For(b.GetType()).Start, null);
                }
            }
        }

        static void CallAll(Func<Messages, MethodInfo> pick)
        {
            foreach (MonoBehaviour b in s_behaviours.ToArray())
            {
                if (b._destroyed || !b._enabledCalled || !b._started) continue;
                MethodInfo m = pick(Messages.For(b.GetType()));
                if (m != null) Invoke(b, m, null);
            }
        }

        /// <summary>
        /// Unlike Unity, no rendering or OnGUI step runs between LateUpdate and the end-of-frame
        /// coroutines.
        /// </summary>
        internal static void RunFrame(float frameTime)
        {
            inFrame = true;
            try
            {
                Time.BeginFrame(frameTime);
                Input.BeginFrame();
                RunPendingStarts();
                while (Time.BeginFixedStep())
                {
                    try
                    {
                        RunPendingStarts();
                        CallAll(m => m.FixedUpdate);
                        Physics.RunTriggers();
                    }
                    finally
                    {
                        Time.EndFixedStep();
                    }
                }
                RunPendingStarts();
                updateStamp = ++stamp;
                CallAll(m => m.Update);
                Coroutines.RunFramePhase();
                foreach (Animator a in animators.ToArray()) a.FrameUpdate();
                CallAll(m => m.LateUpdate);
                Time.s_renderedFrameCount++;
                endStamp = ++stamp;
                Coroutines.RunEndOfFramePhase();
                ProcessDestroys();
                SceneLoading.ProcessEndOfFrame();
            }
            finally
            {
                inFrame = false;
                stamp++;
            }
        }

        // ---- reset and scene switch ----

        // Destroys every scene root that was not kept with DontDestroyOnLoad.
        internal static void DestroySceneRoots()
        {
            foreach (GameObject root in s_roots.ToArray())
            {
                if (!root._destroyed && !root._isAsset && !root._dontDestroyOnLoad) DestroyNow(root);
            }
        }

        /// <summary>
        /// Unlike quitting the Unity player, no OnApplicationQuit message is sent before the
        /// OnDisable and OnDestroy calls.
        /// </summary>
        internal static void Reset()
        {
            // Like quitting the player: what is live gets OnDisable/OnDestroy; then everything goes.
            foreach (GameObject root in s_roots.ToArray()) DestroyNow(root);
            foreach (GameObject root in s_roots)
            {
                List<GameObject> all = new List<GameObject>();
                CollectSubtree(root, all);
                MarkDestroyed(all);
            }
            s_roots.Clear();
            s_behaviours.Clear();
            s_pendingStart.Clear();
            animators.Clear();
            colliders.Clear();
            cameras.Clear();
            s_pendingDestroy.Clear();
            Coroutines.Reset();
            Physics.Reset();
            stamp = updateStamp = endStamp = 0;
        }
    }
}
