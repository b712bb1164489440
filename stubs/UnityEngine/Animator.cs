// Stands in for the Unity engine: Animator as a small state model (no controller assets exist).
// Per layer: states (hash, length, loop), a current state and its normalizedTime, an optional
// cross-fade to a next state, requested plays applied at the next animator update (Update(dt) or the
// frame's automatic update after coroutines), StateMachineBehaviours per state, parameters by hash.
// The members under "stand-in only" are not Unity API: they declare what a controller asset would hold.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's Animator as a per-layer state model that a script fills with AddState,
    /// AddTransition and AddBehaviour, since no controller asset exists. A Play is only recorded as
    /// pending and is applied at the layer's next update. That update advances normalizedTime by
    /// deltaTime × speed ÷ state length (a length of 0 counts as 1), starts or finishes cross-fades
    /// and calls the states' behaviours. No pose is evaluated. A transition tests at most one
    /// parameter for plain equality, so a parameter set to 1 stays 1 after a transition uses it,
    /// whereas Unity resets a trigger a transition consumes.
    /// </summary>
    public enum AnimatorControllerParameterType
    {
        Float = 1,
        Int = 3,
        Bool = 4,
        Trigger = 9,
    }

    public enum AnimatorUpdateMode
    {
        Normal = 0,
        AnimatePhysics = 1,
        UnscaledTime = 2,
    }

    public struct AnimatorStateInfo
    {
        int _shortNameHash;
        float _normalizedTime;

        internal AnimatorStateInfo(int shortNameHash, float normalizedTime)
        {
            _shortNameHash = shortNameHash;
            _normalizedTime = normalizedTime;
        }

        public int shortNameHash { get { return _shortNameHash; } }
        public float normalizedTime { get { return _normalizedTime; } }
    }

    /// <summary>
    /// Carries no clip or weight, unlike Unity's AnimatorClipInfo, so callers can only count the
    /// entries GetNextAnimatorClipInfo returns.
    /// </summary>
    public struct AnimatorClipInfo
    {
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        sealed class State
        {
            public int hash;
            public float length;
            public bool loop;
            public readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
            public readonly List<Transition> transitions = new List<Transition>();
        }

        sealed class Transition
        {
            public int to;
            public float exitTime;
            public float duration;
            public int conditionHash;
            public float conditionValue;
        }

        sealed class Layer
        {
            public readonly List<State> states = new List<State>();
            public State current;
            public float time;
            public bool entered;
            public State next;
            public float nextTime;
            public Transition transition;
            public float transitionElapsed;
            public State pending;
            public float pendingTime;
        }

        List<Layer> _layers = new List<Layer>();
        Dictionary<int, float> _parameters = new Dictionary<int, float>();
        float _speed = 1f;
        AnimatorUpdateMode _updateMode = AnimatorUpdateMode.Normal;
        bool _wasLive;

        public float speed { get { return _speed; } set { _speed = value; } }
        public AnimatorUpdateMode updateMode { get { return _updateMode; } set { _updateMode = value; } }
        public int layerCount { get { return _layers.Count; } }

        // Unity's hash: the CRC-32 of the UTF-8 name, as int.
        public static int StringToHash(string name)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(name ?? "");
            return (int)Crc32.Compute(bytes);
        }

        // ---- playing ----

        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            State state = null;
            int layerIndex = layer;
            if (layer < 0)
            {
                for (int i = 0; i < _layers.Count && state == null; i++)
                {
                    state = FindState(_layers[i], stateNameHash);
                    if (state != null) layerIndex = i;
                }
            }
            else if (layer < _layers.Count)
            {
                state = FindState(_layers[layer], stateNameHash);
            }
            if (state == null)
            {
                Debug.LogWarning("Animator.GotoState: State could not be found");
                return;
            }
            Layer l = _layers[layerIndex];
            l.pending = state;
            l.pendingTime = normalizedTime;
        }

        public void Play(int stateNameHash, int layer) { Play(stateNameHash, layer, float.NegativeInfinity); }
        public void Play(string stateName, int layer, float normalizedTime) { Play(StringToHash(stateName), layer, normalizedTime); }

        static State FindState(Layer l, int hash)
        {
            foreach (State s in l.states)
            {
                if (s.hash == hash) return s;
            }
            return null;
        }

        static float Length(State s) { return s.length > 0f ? s.length : 1f; }

        // Applies requested plays, advances normalizedTime by deltaTime * speed / length, runs
        // transitions, and calls the states' behaviours.
        public void Update(float deltaTime)
        {
            for (int i = 0; i < _layers.Count; i++) UpdateLayer(i, deltaTime);
        }

        void UpdateLayer(int index, float deltaTime)
        {
            Layer l = _layers[index];
            if (l.pending != null)
            {
                State target = l.pending;
                l.pending = null;
                bool keepTime = float.IsNegativeInfinity(l.pendingTime);
                if (!(keepTime && target == l.current && l.transition == null))
                {
                    if (l.transition != null) Exit(l.next, l.nextTime, index);
                    if (l.entered) Exit(l.current, l.time, index);
                    l.transition = null;
                    l.next = null;
                    l.current = target;
                    l.time = keepTime ? 0f : l.pendingTime;
                    l.entered = true;
                    Enter(l.current, l.time, index);
                }
            }
            if (l.current == null) return;
            if (!l.entered)
            {
                l.entered = true;
                Enter(l.current, l.time, index);
            }
            float step = deltaTime * _speed;
            float before = l.time;
            l.time += step / Length(l.current);
            if (l.transition != null)
            {
                l.nextTime += step / Length(l.next);
                l.transitionElapsed += Math.Abs(step);
                if (l.transitionElapsed >= l.transition.duration) FinishTransition(l, index);
            }
            if (l.transition == null) TryStartTransition(l, index, before);
            Call(l.current, l.time, index, 1);
            if (l.transition != null) Call(l.next, l.nextTime, index, 1);
        }

        // An exit time below 1 on a looping state comes round every cycle (when time passes it);
        // otherwise it holds from the moment normalizedTime reaches it.
        void TryStartTransition(Layer l, int index, float before)
        {
            foreach (Transition t in l.current.transitions)
            {
                if (t.exitTime < 0f && t.conditionHash == 0) continue;
                if (t.exitTime >= 0f)
                {
                    bool reached = l.current.loop && t.exitTime < 1f
                        ? Math.Floor(before - t.exitTime) < Math.Floor(l.time - t.exitTime)
                        : l.time >= t.exitTime;
                    if (!reached) continue;
                }
                if (t.conditionHash != 0)
                {
                    float value;
                    _parameters.TryGetValue(t.conditionHash, out value);
                    // Only exact equality is tested, with no greater or less conditions as Unity
                    // has. SetBool(h, true) stores 1f, so a transition with the default
                    // conditionValue 1 starts. A float parameter of 0.99 never starts it.
                    if (value != t.conditionValue) continue;
                }
                State next = FindState(l, t.to);
                if (next == null) continue;
                l.transition = t;
                l.next = next;
                l.nextTime = 0f;
                l.transitionElapsed = 0f;
                Enter(next, 0f, index);
                if (t.duration <= 0f) FinishTransition(l, index);
                return;
            }
        }

        void FinishTransition(Layer l, int index)
        {
            Exit(l.current, l.time, index);
            l.current = l.next;
            l.time = l.nextTime;
            l.next = null;
            l.transition = null;
        }

        void Enter(State s, float time, int layer) { Call(s, time, layer, 0); }
        void Exit(State s, float time, int layer) { Call(s, time, layer, 2); }

        void Call(State s, float time, int layer, int kind)
        {
            if (s == null || s.behaviours.Count == 0) return;
            AnimatorStateInfo info = new AnimatorStateInfo(s.hash, time);
            foreach (StateMachineBehaviour b in s.behaviours.ToArray())
            {
                try
                {
                    if (kind == 0) b.OnStateEnter(this, info, layer);
                    else if (kind == 1) b.OnStateUpdate(this, info, layer);
                    else b.OnStateExit(this, info, layer);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        // The frame's automatic update, after coroutines and before LateUpdate.
        internal void FrameUpdate()
        {
            if (!IsLive) return;
            // AnimatePhysics is advanced here with the frame's delta time like Normal, where Unity
            // steps such an animator in the physics loop.
            Update(_updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.s_deltaTime);
        }

        // Like Unity 5, an animator that stops being active returns to its default states.
        internal void RefreshLive()
        {
            bool live = IsLive;
            if (_wasLive && !live)
            {
                foreach (Layer l in _layers)
                {
                    l.current = l.states.Count > 0 ? l.states[0] : null;
                    l.time = 0f;
                    l.entered = false;
                    l.next = null;
                    l.transition = null;
                    l.pending = null;
                }
                _parameters.Clear();
            }
            _wasLive = live;
        }

        // ---- state queries ----

        Layer LayerAt(int layerIndex)
        {
            if (layerIndex < 0 || layerIndex >= _layers.Count) return null;
            return _layers[layerIndex];
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            Layer l = LayerAt(layerIndex);
            // An out-of-range layer index gives a zeroed info with no message, where Unity logs an
            // invalid layer index error.
            if (l == null || l.current == null) return new AnimatorStateInfo();
            return new AnimatorStateInfo(l.current.hash, l.time);
        }

        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex)
        {
            Layer l = LayerAt(layerIndex);
            if (l == null || l.transition == null) return new AnimatorStateInfo();
            return new AnimatorStateInfo(l.next.hash, l.nextTime);
        }

        public bool IsInTransition(int layerIndex)
        {
            Layer l = LayerAt(layerIndex);
            return l != null && l.transition != null;
        }

        // One clip when the next state has a motion (a length); an empty state has none.
        public AnimatorClipInfo[] GetNextAnimatorClipInfo(int layerIndex)
        {
            Layer l = LayerAt(layerIndex);
            if (l == null || l.transition == null || l.next.length <= 0f) return new AnimatorClipInfo[0];
            return new AnimatorClipInfo[] { new AnimatorClipInfo() };
        }

        public T[] GetBehaviours<T>() where T : StateMachineBehaviour
        {
            List<T> found = new List<T>();
            foreach (Layer l in _layers)
            {
                foreach (State s in l.states)
                {
                    foreach (StateMachineBehaviour b in s.behaviours)
                    {
                        if (b is T) found.Add((T)b);
                    }
                }
            }
            return found.ToArray();
        }

        // ---- parameters ----

        public void SetBool(int id, bool value) { _parameters[id] = value ? 1f : 0f; }
        /// <summary>
        /// Any id is stored, even one no transition tests, with no warning like the one Unity gives
        /// for a parameter its controller lacks. Integers and bools (1 or 0) are kept as floats,
        /// which is what a transition's conditionValue is compared with.
        /// </summary>
        public void SetInteger(int id, int value) { _parameters[id] = value; }
        public void SetFloat(int id, float value) { _parameters[id] = value; }

        // ---- stand-in only: what a controller asset would declare ----

        // Adds a state to a layer (layers are created as needed); a layer's first state is its default.
        public void AddState(string name, float length, bool loop, int layer = 0)
        {
            AddState(StringToHash(name), length, loop, layer);
        }

        public void AddState(int stateHash, float length, bool loop, int layer = 0)
        {
            NewState(stateHash, length, loop, layer);
        }

        State NewState(int stateHash, float length, bool loop, int layer)
        {
            while (_layers.Count <= layer) _layers.Add(new Layer());
            Layer l = _layers[layer];
            State s = new State();
            s.hash = stateHash;
            s.length = length;
            s.loop = loop;
            l.states.Add(s);
            if (l.current == null) l.current = s;
            return s;
        }

        // A transition (cross-fade of `duration` seconds) from one state to another. It starts once the
        // source's normalizedTime reaches exitTime (exitTime < 0: no exit time) and, when
        // conditionHash is not 0, while that parameter equals conditionValue (bools: 1 or 0).
        public void AddTransition(int fromStateHash, int toStateHash, float exitTime, float duration, int layer = 0,
            int conditionHash = 0, float conditionValue = 1f)
        {
            State from = layer < _layers.Count ? FindState(_layers[layer], fromStateHash) : null;
            if (from == null) throw new ArgumentException("AddTransition: no state " + fromStateHash + " in layer " + layer);
            Transition t = new Transition();
            t.to = toStateHash;
            t.exitTime = exitTime;
            t.duration = duration;
            t.conditionHash = conditionHash;
            t.conditionValue = conditionValue;
            from.transitions.Add(t);
        }

        // Attaches a StateMachineBehaviour to a state; GetBehaviours<T>() finds it and it hears
        // OnStateEnter / OnStateUpdate / OnStateExit.
        public void AddBehaviour(int stateHash, StateMachineBehaviour behaviour, int layer = 0)
        {
            State s = layer < _layers.Count ? FindState(_layers[layer], stateHash) : null;
            if (s == null) throw new ArgumentException("AddBehaviour: no state " + stateHash + " in layer " + layer);
            s.behaviours.Add(behaviour);
        }

        // Instantiate: the copy gets its own states and behaviours and starts in the default states.
        internal override void AfterClone(Component source)
        {
            Animator src = (Animator)source;
            _layers = new List<Layer>();
            for (int i = 0; i < src._layers.Count; i++)
            {
                foreach (State ss in src._layers[i].states)
                {
                    State s = NewState(ss.hash, ss.length, ss.loop, i);
                    s.transitions.AddRange(ss.transitions);
                    foreach (StateMachineBehaviour b in ss.behaviours) s.behaviours.Add((StateMachineBehaviour)Cloner.CloneAsset(b, false));
                }
            }
            _parameters = new Dictionary<int, float>();
            _speed = 1f;
            _wasLive = false;
        }
    }
}
