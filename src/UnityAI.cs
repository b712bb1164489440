/*
 * Runs one scene actor's AI. Awake copies the global base data and the linked user data, finds the
 * marker child transforms, and builds a main thread plus sub threads from _unityAiLinkData. Each
 * tick runs from FixedUpdate, or from Update when IsUI is true. A tick damps horizontal movement,
 * ends any finished halt, updates the threads, applies a sine-shaped fall, and clears block
 * resistance. Triggers from events, animation events and other code pass through a
 * TriggerPowerManager to the thread that installed that power, filtered by an optional
 * ThreadMonopoly. HP, attack, Animator-freezing halt time and a floor counter are kept alongside,
 * with HP and the floor flag mirrored into data list slots.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


/// <summary>
/// The order within each tick is fixed in updateCore: damping against the last tick's position, the
/// halt check, the threads, gravity, then the resistance reset.
/// </summary>
public class UnityAI : SceneNodeMonoBehaviour {
    public List<UnityAIEventData> _eventList;

    /// <summary>
    /// Created in aiAwake in the run state and updated every tick before any sub thread;
    /// CallAiGroup and JmpAiGroup act only on this thread.
    /// </summary>
    public AiThreadRealTime _mainThread;
    /// <summary>
    /// Holds one entry per _subTh in the link data, in the same order. Sub threads that do not run
    /// by default still get an entry in the suspend state, so FindThread and triggers can reach
    /// them.
    /// </summary>
    public AiThreadRealTime[] _subThread;
    /// <summary>
    /// Supplies thread definitions, effects, audio clips, camera waggles and user data. aiAwake
    /// reads its thread lists directly, so it must be assigned before Awake.
    /// </summary>
    public UnityAiLinkData _unityAiLinkData;
    /// <summary>
    /// When true, AiFixeUpdateEnd undoes half of any X movement made toward a side whose block
    /// resistance is positive.
    /// </summary>
    public bool _blockSlow;
    /// <summary>
    /// Fraction of each tick's X movement to undo; 0 turns it off. When it is larger than the block
    /// slow factor it replaces that factor. For example, 0.3 applied to a 2 unit step leaves 1.4
    /// units of movement.
    /// </summary>
    public float _moveSclar;     //移动缩放率

    /// <summary>
    /// Per-instance copy of the link data's user data, or an empty list when there is none; slot
    /// 1000, if present, mirrors the floor state.
    /// </summary>
    private DataList _realTimeUserData;
    /// <summary>
    /// Per-instance clone of the global base data; slot 0 holds current HP.
    /// </summary>
    private DataList _realTimeBaseData;
    private DataList _realTimeEffectData;
    /// <summary>
    /// Short name hash of the layer 0 state the Animator is in at Awake, or 0 when there is no
    /// Animator.
    /// </summary>
    private int _defualtAnimatorState;
    //--------------------------
    private float _faceOrgY;
    /// <summary>
    /// Stores the value last given to face or SetFaceNoRotation; it is not read back from the
    /// transform.
    /// </summary>
    private GameEnum.Face _face;
    /// <summary>
    /// Replaced with a fresh instance on every aiAwake; this class only stores it and exposes it
    /// through depositGravity.
    /// </summary>
    private GameStruct.Gravity _depositGravity;
    private DepositHitData _depositHitData;

    private Transform _hitPosTrans;
    /// <summary>
    /// Multiplies elapsed aiTime before it is added to the fall phase, so doubling it makes the
    /// drop grow twice as fast.
    /// </summary>
    private float _speed = 0.5f;  //For Gravitation Speed
    /// <summary>
    /// Maps a trigger type and channel to the thread that installed a power for it. It is created
    /// in aiAwake, so before that the trigger overloads that check it return false or null.
    /// </summary>
    private TriggerPowerManager _triggerPowerManager;

    /// <summary>
    /// While null, every thread updates and receives triggers. Once set, only its _monopolyThread
    /// is updated each tick, and its flags decide which threads receive triggers.
    /// </summary>
    private ThreadMonopoly _threadMonopoly;
    /// <summary>
    /// Starting HP, set on the component. aiAwake copies it into maxHP and base data slot 0, and it
    /// stays the HP store only while __hpDataUnit is null.
    /// </summary>
    public int __hp = 1;
    /// <summary>
    /// 触发器互斥ID
    /// </summary>
    private int _triggerMutexId;
    /// <summary>
    /// 触发器互斥排除线程ID
    /// </summary>
    private int _triggerMutexExcludeThreadId;
    /// <summary>
    /// 阻挡阻力
    /// </summary>
    private GameStruct.BlockResistance _blockResistance;

    private GameStruct.CountMonitor _lastKillMonitor;
    private GameStruct.CountMonitor _lastBlockingMonitor;

    /// <summary>
    /// Position saved after the damping step of each tick; the next tick's damping measures X
    /// movement from it.
    /// </summary>
    private Vector3 _previousFramePos;
    private UnityAiAcetes _unityAiAcetes;

    private DisableInput _disableInput;

    //------------------

    //UnityAI---[Dependence]--->
    public void SetDisableInput(bool disable) {
        // True maps to Disable and false to None; Skip can only be set through
        // SetDisableInputEnum.
        if (disable) {
            _disableInput = DisableInput.Disable;
        } else {
            _disableInput = DisableInput.None;
        }
    }
    public void SetDisableInputEnum(DisableInput disable) {
        _disableInput = disable;
    }
    public DisableInput GetDisableInput() {
        return _disableInput;
    }
    /// <summary>
    /// Created on first read so callers can write left and right without a null check. updateCore
    /// zeroes both sides at the end of each tick, so only values written between ticks reach the
    /// next damping step.
    /// </summary>
    public GameStruct.BlockResistance blockResistance {
        get {
            if (_blockResistance == null) {
                _blockResistance = new GameStruct.BlockResistance();
            }
            return _blockResistance;
        }
        set { _blockResistance = value; }
    }
    /// <summary>
    /// Assigning null here ends exclusive mode and lets every thread run and receive triggers
    /// again.
    /// </summary>
    public ThreadMonopoly threadMonopoly {
        get { return _threadMonopoly; }
        set { _threadMonopoly = value; }
    }
    public bool blockSlow {
        get { return _blockSlow; }
        set { _blockSlow = value; }
    }
    /// <summary>
    /// Created on first access and kept for the life of the object; nothing in this class resets
    /// it. The same holds for lastBlockingMonitor.
    /// </summary>
    public GameStruct.CountMonitor lastKillMonitor {
        get {
            if (_lastKillMonitor == null) {
                _lastKillMonitor = new GameStruct.CountMonitor();
            }
            return _lastKillMonitor;
        }
    }
    public GameStruct.CountMonitor lastBlockingMonitor {
        get {
            if (_lastBlockingMonitor == null) {
                _lastBlockingMonitor = new GameStruct.CountMonitor();
            }
            return _lastBlockingMonitor;
        }
    }

    public float moveSclar {
        get { return _moveSclar; }
        set { _moveSclar = value; }
    }
    /// <summary>
    /// Created on first read and bound back to this UnityAI before it is returned.
    /// </summary>
    public UnityAiAcetes unityAiAcetes {
        get {
            if (_unityAiAcetes == null) {
                _unityAiAcetes = new UnityAiAcetes();
                _unityAiAcetes.unityAI = this;
            }
            return _unityAiAcetes;
        }
        set { _unityAiAcetes = value; }
    }
    /// <summary>
    /// Holds exclusive-thread settings. RunAI updates only _monopolyThread, and the trigger
    /// overloads use the two disable flags to decide delivery. Its threadID is read with no null
    /// check, so _monopolyThread must be set while this object is installed.
    /// </summary>
    public class ThreadMonopoly {
        /// <summary>
        /// 独占线程对象
        /// </summary>
        public AiThreadRealTime _monopolyThread;
        /// <summary>
        /// 是否禁止处理其他线程触发信息
        /// </summary>
        public bool _disableOtherThreadlTrigger;
        /// <summary>
        /// 是否禁止处理自身线程触发信息
        /// </summary>
        public bool _disableSelfThreadTrigger;
        /// <summary>
        /// 是否其他线程设置等待
        /// </summary>
        public bool _otherThreadSetWaitComd;
    }

    //<---[Dependence]---UnityAI

    public enum DisableInput {
        None,
        //只禁止输入控制系统
        Disable,
        //忽略全部触发操作
        Skip,
    }

    /// <summary>
    /// The values are bit flags, so Left | Right gives 0x03 for blocking on both sides.
    /// </summary>
    public enum BlockDirection {
        None = 0x00,
        //左
        Left = 0x01,
        //右
        Right = 0x02,
    }
    //不让主逻辑处理
    public enum AiState {
        //正常
        Normal,
        //UI状态
        UI,
        //停止状态
        Stop,
    }


    /// <summary>
    /// Looks only at direct children and returns the first one tagged HitPos, or null. aiAwake
    /// stores the result in _hitPosTrans, so a HitPos child added later is not seen.
    /// </summary>
    private Transform GetHitPosTrans() {
        for (int i = 0; i != this.transform.childCount; ++i) {
            Transform c = this.transform.GetChild(i);
            if((c != null) && c.tag.Equals("HitPos")) {
                return c;
            }
        }
        return null;
    }
    public Transform hitPosTransform {
        get { return _hitPosTrans; }
    }
    /// <summary>
    /// Uses the same direct-child search with the catch tag, but falls back to this object's own
    /// transform instead of null, so callers always get a position.
    /// </summary>
    public Transform GetCatchPos() {
        for (int i = 0; i != this.transform.childCount; ++i) {
            Transform c = this.transform.GetChild(i);
            if ((c != null) && c.tag.Equals(GameEnum.s_catchPos)) {
                return c;
            }
        }
        return this.transform;
    }
    /// <summary>
    /// Holds the local Y rotation at Awake. The face setter restores this angle for right and adds
    /// 180 degrees for left.
    /// </summary>
    public float faceOrgY { 
        get { return _faceOrgY; } 
    }
    public int defualtAnimatorState {
        get {
            return _defualtAnimatorState;
        }
    }
    public UnityAiLinkData unityAiLinkData {
        get { return _unityAiLinkData; }
    }
    /// <summary>
    /// Releases thread state. The sub thread loop indexes every slot, so it relies on aiAwake
    /// having filled each one.
    /// </summary>
    void OnDestroy() {
        if (_mainThread != null) {
            _mainThread.DestroyClear();
        }
        if(_subThread != null) {
            for (int i = 0; i != _subThread.Length; ++i) {
                _subThread[i].DestroyClear();
            }
        }
    }
    /// <summary>
    /// Saves the position and authored facing before AiAwake, so the first tick has a movement
    /// baseline and face changes rotate relative to the starting Y angle.
    /// </summary>
    void Awake() {
        _previousFramePos = this.transform.position;

        _faceOrgY = this.transform.localEulerAngles.y;
        AiAwake();
    }
    /// <summary>
    /// Public so the AI can be rebuilt; each call replaces the data copies and all thread objects.
    /// </summary>
    public void AiAwake() {
        aiAwake();
        GravitationAwake();
    }
    /// <summary>
    /// Order matters here. Base data is cloned before HP is written into it, data units are taken
    /// after both lists exist, and UpdateAwake runs only after every thread object has been
    /// created.
    /// </summary>
    private void aiAwake() {
        _realTimeBaseData = GlobalAiBaseData.Instance._baseData.Clone();
        // maxHP is set first, but slot 0 is written directly rather than through HP, so no clamp
        // applies here; both values equal __hp anyway.
        maxHP = __hp;                       //血上限
        _realTimeBaseData[0] = __hp;        //当前血

        if (_unityAiLinkData != null && _unityAiLinkData._userData != null) {
            _realTimeUserData = _unityAiLinkData._userData.Clone();
        } else {
            _realTimeUserData = new DataList();
        }

        //快捷选项
        __hpDataUnit = _realTimeBaseData.GetInputDataUnit(0);
        // Uses a null-tolerant lookup. If user data has no slot 1000, the floor state lives only
        // in the __noFloor counter.
        __noFloorDu = _realTimeUserData.GetInputDataUnitNull(1000);
        //HitPos
        _hitPosTrans = GetHitPosTrans();
        //堆叠重力
        _depositGravity = new GameStruct.Gravity();

        // Without an Animator, _defualtAnimatorState stays 0.
        Animator anim = this.GetComponent<Animator>();
        if (anim != null) { 
            _defualtAnimatorState = anim.GetCurrentAnimatorStateInfo(0).shortNameHash; 
        }
        _triggerPowerManager = new TriggerPowerManager();
        //创建线程
        _mainThread = AiThreadRealTime.Create(_unityAiLinkData._mainTh, AiThreadRealTime.ThreadState.run);
        // The array length follows the link data. A sub thread gets UpdateAwake below only when
        // _defaultRun is set.
        _subThread = new AiThreadRealTime[_unityAiLinkData._subTh.Length];
        for (int i = 0; i != _unityAiLinkData._subTh.Length; ++i) {
            if (_unityAiLinkData._subTh[i]._defaultRun) {
                _subThread[i] = AiThreadRealTime.Create(_unityAiLinkData._subTh[i], AiThreadRealTime.ThreadState.run);
            }else{
                _subThread[i] = AiThreadRealTime.Create(_unityAiLinkData._subTh[i], AiThreadRealTime.ThreadState.suspend);
            }
        }

        // Main thread awake hooks run only after all sub threads exist.
        if (_unityAiLinkData != null && _unityAiLinkData._mainTh != null) {
            _mainThread.UpdateAwake(this);
        }
        for (int i = 0; i != _unityAiLinkData._subTh.Length; ++i) {
            if (_unityAiLinkData._subTh[i]._defaultRun) {
            _subThread[i].UpdateAwake(this);
            }
        }
        GravitationAwake();
    }
    void Start() {
        AiStart();
    }
    /// <summary>
    /// The AI runs here on the physics step unless IsUI is true; UI objects run from Update
    /// instead.
    /// </summary>
    void FixedUpdate() {
        if (!IsUI) {
            AiFixedUpdate();
        }
    }
    /// <summary>
    /// Update still fires when Time.timeScale is 0, so UI objects keep their AI running while the
    /// game is paused.
    /// </summary>
    void Update() {
        if (IsUI) {
            AiFixedUpdate();
        }
        AiUpdate();
    }
    /// <summary>
    /// False only when not in UI mode and the scene node is paused, so a paused scene never blocks
    /// UI objects.
    /// </summary>
    public bool IsRun {
        get {
            if (_isUI == false && sceneNodePause == true) {
                return false;
            }
            return true;
        }
    }
    public void AiUpdate() {
    }

    /// <summary>
    /// Undoes part of the X movement made since _previousFramePos. The factor is 0.5 when blockSlow
    /// is on and the object moved toward a side with positive resistance, raised to moveSclar when
    /// that is larger. Example: previous x 10, current x 12, right resistance 1, moveSclar 0 gives
    /// a factor of 0.5, so x becomes 12 - 2 * 0.5 = 11. Y and Z are left unchanged.
    /// </summary>
    public void AiFixeUpdateEnd() {
        if (!IsRun) {
            return;
        }

        float scalar = 0;
        if (_blockSlow) {
            float diffX = base.transform.position.x - _previousFramePos.x;
            if (diffX > 0 && blockResistance.right > 0) {               //Right
                scalar = 0.5f;
            }
            if (diffX < 0 && blockResistance.left > 0) {                 //Left
                scalar = 0.5f;
            }
        }
        // A nonzero moveSclar applies even when blockSlow is off, and the larger of the two
        // factors wins.
        if (_moveSclar != 0f) {
            scalar = (_moveSclar > scalar) ? _moveSclar : scalar;
        }
        if (scalar != 0f) {
            float diffX = base.transform.position.x - _previousFramePos.x;
            base.transform.position = new Vector3(base.transform.position.x - (diffX * scalar), base.transform.position.y, base.transform.position.z);
        }
    }
    /// <summary>
    /// Runs the thread start hooks, then the gravitation start step.
    /// </summary>
    public void AiStart() {
        aiStart();
        GravitationStart();
    }
    /// <summary>
    /// UpdateStart reaches only sub threads that run by default and are still in the run state; a
    /// thread suspended between Awake and Start is skipped.
    /// </summary>
    private void aiStart() {
        if (_unityAiLinkData != null && _mainThread != null) {
            _mainThread.UpdateStart(this);
        }
        for (int i = 0; i != _unityAiLinkData._subTh.Length; ++i) {
            // Both checks are needed: the default flag selects threads that got UpdateAwake, and
            // the state check skips any suspended since then.
            if (_unityAiLinkData._subTh[i]._defaultRun && _subThread[i].GetThreadState() == AiThreadRealTime.ThreadState.run) {
                _subThread[i].UpdateStart(this);
            }
        }
    }
    public void AiFixedUpdate() {
        updateCore();
    }
    /// <summary>
    /// The damping step reads the previous tick's position before it is overwritten. Threads and
    /// gravity then move the object from the new baseline, so their movement is damped on the
    /// following tick.
    /// </summary>
    private void updateCore() {
        AiFixeUpdateEnd();
        _previousFramePos = base.transform.position;
        aiBeginUpdate();
        GravitationUpdate();

        //Clear
        blockResistance.left = 0;
        // Resistance is cleared last, so values written by the threads during this tick are gone
        // before the next damping step reads them.
        blockResistance.right = 0;
    }
    /// <summary>
    /// Halt expiry is checked before the link data check, so a halted Animator resumes even without
    /// link data.
    /// </summary>
    private void aiBeginUpdate() {
        HaltTime_FixedUpdate();
        if (_unityAiLinkData == null) {
            return;
        }
            RunAI(_mainThread);
            if (_subThread != null) {
                for (int i = 0; i != _subThread.Length; ++i) {
                    RunAI(_subThread[i]);
                }
            }
    }

    /// <summary>
    /// A null thread is ignored. With a monopoly active, only the thread whose threadID matches
    /// _monopolyThread updates; the others are paused for that tick and resume once the monopoly is
    /// cleared.
    /// </summary>
    private void RunAI(AiThreadRealTime threadData) {
        if(threadData != null) {
            if(_threadMonopoly == null) {
                threadData.UpdateThread(this);
            }else{
                if(_threadMonopoly._monopolyThread.threadID == threadData.threadID) {
                    threadData.UpdateThread(this);
                }
            }
        }
    }

    //设置线程触发器
    public void SetTriggerPower(ThreadDefine.Trigger triggerType, TriggerPower.TPowerDataUnit powerDataUnit) {
        // Installs a power on the manager, which later routes matching trigger types and channels
        // to a thread.
        _triggerPowerManager.InstallPower(triggerType, powerDataUnit);
    }
    //获取线程触发器指定频道
    public AiThreadRealTime GetTriggerPower(ThreadDefine.Trigger triggerType, int channel) {
        return _triggerPowerManager.GetThreadForPower(this, triggerType, channel);
    }
    /// <summary>
    /// Expects "TriggerName|ChannelName"; input with any other number of pieces is ignored. Routes
    /// to the channel-name overload with Event as the source.
    /// </summary>
    public void Trigger(string triggerInfo) {
        string[] splitInfo = triggerInfo.Split('|');
        if (splitInfo.Length == 2) {
            ThreadDefine.Trigger trigger = ThreadDefine.GetTriggerForName(splitInfo[0]);
            Trigger(GameEnum.TriggerSource.Event, trigger, splitInfo[1], null);
        }
    }
    //指定线程触发器
    public bool Trigger(GameEnum.TriggerSource triggerSource, int threadID, ThreadDefine.Trigger triggerType, int channel, DataList parameter) {
        // Bypasses the power manager and the monopoly filter. FindThread searches only sub
        // threads, so the main thread's id always returns false.
        AiThreadRealTime i = FindThread(threadID);
        if(i != null) {
            return i.Trigger(triggerSource, this, triggerType, channel, parameter);
        }
        return false;
    }
    /// <summary>
    /// Converts the select value to a trigger type and channel, then follows the normal routing.
    /// </summary>
    public bool Trigger(GameEnum.TriggerSource triggerSource, ThreadDefine.TriggerSelect triggerSelect, DataList parameter = null) {
        ThreadDefine.Trigger t;
        int c;
        ThreadDefine.TriggerSelectToTriggerData(triggerSelect, out t, out c);
        return Trigger(triggerSource, t, c, parameter);
    }
    /// <summary>
    /// Returns false when the manager is missing, when no thread holds the power, or when a
    /// monopoly blocks delivery. With a monopoly, the owning thread receives the trigger unless
    /// _disableSelfThreadTrigger is set, and any other thread unless _disableOtherThreadlTrigger is
    /// set.
    /// </summary>
    public bool Trigger(GameEnum.TriggerSource triggerSource, ThreadDefine.Trigger triggerType, int channel = 0, DataList parameter = null) {
        if (_triggerPowerManager == null) {
            return false;
        }
        AiThreadRealTime t = _triggerPowerManager.GetThreadForPower(this, triggerType, channel);
        if (t != null) {
            if (_threadMonopoly != null) {
                if(_threadMonopoly._monopolyThread.threadID == t.threadID) {
                    if (!_threadMonopoly._disableSelfThreadTrigger) {
                        return t.Trigger(triggerSource, this, triggerType, channel, parameter);
                    }
                }else{
                    if (!_threadMonopoly._disableOtherThreadlTrigger) {
                        return t.Trigger(triggerSource, this, triggerType, channel, parameter);
                    }
                }
            }else{
                return t.Trigger(triggerSource, this, triggerType, channel, parameter);
            }
        }
        return false;
    }
    public RealTimeGroupExecute TriggerWait(GameEnum.TriggerSource triggerSource, ThreadDefine.TriggerSelect triggerSelect, DataList parameter) {
        ThreadDefine.Trigger t;
        int c;
        ThreadDefine.TriggerSelectToTriggerData(triggerSelect, out t, out c);
        return TriggerWait(triggerSource, t, c, parameter);
    }
    /// <summary>
    /// Uses the same routing and monopoly filter as Trigger, but returns the thread's
    /// RealTimeGroupExecute, or null wherever Trigger would return false.
    /// </summary>
    public RealTimeGroupExecute TriggerWait(GameEnum.TriggerSource triggerSource, ThreadDefine.Trigger triggerType, int channel, DataList parameter) {
        if (_triggerPowerManager == null) {
            return null;
        }
        AiThreadRealTime t = _triggerPowerManager.GetThreadForPower(this, triggerType, channel);
        if (t != null) {
            if (_threadMonopoly != null) {
                if (_threadMonopoly._monopolyThread.threadID == t.threadID) {
                    if (!_threadMonopoly._disableSelfThreadTrigger) {
                        return t.TriggerWait(triggerSource, this, triggerType, channel, parameter);
                    }
                } else {
                    if (!_threadMonopoly._disableOtherThreadlTrigger) {
                        return t.TriggerWait(triggerSource, this, triggerType, channel, parameter);
                    }
                }
            } else {
                return t.TriggerWait(triggerSource, this, triggerType, channel, parameter);
            }
        }
        return null;
    }
    /// <summary>
    /// An unknown channel name gives -1 and returns false before any routing. Past that point it
    /// uses _triggerPowerManager directly, so it needs aiAwake to have run.
    /// </summary>
    public bool Trigger(GameEnum.TriggerSource triggerSource, ThreadDefine.Trigger triggerType, string channelName, DataList parameter = null) {
        int c = ThreadDefine.ChannelForName(triggerType, channelName);
        if (c == -1) {
            return false;
        }
        AiThreadRealTime t = _triggerPowerManager.GetThreadForPower(this, triggerType, c);
        if (t != null) {
            if (_threadMonopoly != null) {
                if (_threadMonopoly._monopolyThread.threadID == t.threadID) {
                    if (!_threadMonopoly._disableSelfThreadTrigger) {
                        return t.Trigger(triggerSource, this, triggerType, c, parameter);
                    }
                }else{
                    if (!_threadMonopoly._disableOtherThreadlTrigger) {
                        return t.Trigger(triggerSource, this, triggerType, c, parameter);
                    }
                }
            }else{
                return t.Trigger(triggerSource, this, triggerType, c, parameter);
            }
        }
        return false;
    }

    /// <summary>
    /// Sends mutexId to the main thread unless it is excluded, then to at most one sub thread: the
    /// first non-excluded one in array order. When alreadyPop is false, any thread whose
    /// FindTriggerMutex reports the mutex is passed over and the scan moves on. Returns true if any
    /// thread received it. Example: main id 0, subs 1 and 2, exclude 1, alreadyPop true sends to
    /// main and sub 2.
    /// </summary>
    public bool TriggerMutex(int mutexId, int excludeThreadId, bool alreadyPop) {
        bool state = false;

        if (alreadyPop) {
            if (excludeThreadId != _mainThread.threadID) {
                state = true;
                _mainThread.TriggerMutex(this, mutexId);
            }

            for (int i = 0; i != _subThread.Length; ++i) {
                if (excludeThreadId != _subThread[i].threadID) {
                    state = true;
                    _subThread[i].TriggerMutex(this, mutexId);
                    break;
                }
            }
        }else{
            if (excludeThreadId != _mainThread.threadID && !_mainThread.FindTriggerMutex(this, mutexId)) {
                _mainThread.TriggerMutex(this, mutexId);
                state = true;
            }

            for (int i = 0; i != _subThread.Length; ++i) {
                if (excludeThreadId != _subThread[i].threadID && !_subThread[i].FindTriggerMutex(this, mutexId)) {
                    _subThread[i].TriggerMutex(this, mutexId);
                    state = true;
                    break;
                }
            }
        }
        return state;
    }

    /// <summary>
    /// Marks the source as UI, unlike TouchEventSelect, which uses Event.
    /// </summary>
    public void TouchEvent() {
        this.Trigger(GameEnum.TriggerSource.UI, ThreadDefine.TriggerSelect._触摸__点击_左键, null);
    }
    public void TouchEventSelect(ThreadDefine.TriggerSelect s){
        this.Trigger(GameEnum.TriggerSource.Event, s, null);
    }
    /// <summary>
    /// Acts on the main thread only. Call and Jmp are separate thread operations, and both return
    /// the thread's result.
    /// </summary>
    public bool CallAiGroup(int callGroupID, DataList parameter) {
        return _mainThread.Call(callGroupID, parameter);
    }
    public bool JmpAiGroup(int mainGroupID, DataList parameter) {
        return _mainThread.Jmp(mainGroupID, parameter);
    }
    public DataList userData {
        get { return _realTimeUserData; }
    }
    public DataList baseData {
        get { return _realTimeBaseData; }
    }
    public AiThreadRealTime mainThread {
        get { return _mainThread; }
    }

    /// <summary>
    /// Any value other than FaceLeft restores the authored Y angle, while FaceLeft adds 180
    /// degrees. The last line then stores the value exactly as it was passed.
    /// </summary>
    public GameEnum.Face face {
        get { return _face; }
        set {
            if (value != GameEnum.Face.FaceLeft) {
                _face = GameEnum.Face.FaceRight;
                base.transform.localEulerAngles = new Vector3(base.transform.localEulerAngles.x, faceOrgY, base.transform.localEulerAngles.z);
            }else{
                _face = GameEnum.Face.FaceLeft;
                base.transform.localEulerAngles = new Vector3(base.transform.localEulerAngles.x, faceOrgY + 180f, base.transform.localEulerAngles.z);
            }
            _face = value;
        }
    }

    /// <summary>
    /// Changes the stored face only; the transform keeps its current rotation until the face setter
    /// runs.
    /// </summary>
    public void SetFaceNoRotation(GameEnum.Face face) {
        _face = face;
    }
    /// <summary>
    /// Negative ids return null without searching. Otherwise the first effect whose _sid matches
    /// wins.
    /// </summary>
    public GameStruct.EffectUnit FindEffect(int effectID) {
        if (effectID < 0) {
            return null;
        }
        if (_unityAiLinkData != null && _unityAiLinkData._effects != null) {
            for (int i = 0; i != _unityAiLinkData._effects.Length; ++i) {
                if (_unityAiLinkData._effects[i]._sid == effectID) {
                    return _unityAiLinkData._effects[i];
                }
            }
        }
        return null;
    }
    /// <summary>
    /// In UI mode, the spawned effect's whole hierarchy is switched to unscaled timing so it plays
    /// while the game is paused.
    /// </summary>
    public void PlayEffectUnit(GameStruct.EffectUnit effect) {
        EffectBase ef = EffectClass.PlayEffect(this, effect);
        if (ef != null && IsUI) {
            SetupUiCtrl(ef.effectUnityAI.transform); //Effect UIAI
        }
    }
    /// <summary>
    /// Walks the transform and all descendants recursively. Particle systems get a UiEffectCtrl,
    /// Animators switch to unscaled time, and nested UnityAI components are put into UI mode.
    /// </summary>
    private void SetupUiCtrl(Transform tran) {  
        if (tran.GetComponent<ParticleSystem>() != null) {
            tran.gameObject.AddComponent<UiEffectCtrl>();
        }
        Animator anim = tran.GetComponent<Animator>();
        if (anim != null) {
            anim.updateMode = AnimatorUpdateMode.UnscaledTime;
        }
        UnityAI unityAI = tran.GetComponent<UnityAI>();
        if (unityAI != null) {
            unityAI.IsUI = true;
        }
        for (int i = 0; i != tran.childCount; ++i) {
            Transform childTran = tran.GetChild(i);
            SetupUiCtrl(childTran);
        }
    }

    //播放特效(Trigger)
    public void PlayEffect(int effectID) {
        // An unknown or negative id does nothing.
        GameStruct.EffectUnit effect = FindEffect(effectID);
        if (effect != null) {
            PlayEffectUnit(effect);
        }
    }
    //设置堆叠重力(Gravity)
    public GameStruct.Gravity depositGravity {
        get { return _depositGravity; }
        set { _depositGravity = value; }
    }
    public DepositHitData depositHitData {
        get { return _depositHitData; }
        set { _depositHitData = value; }
    }
    /// <summary>
    /// Searches only sub threads, returns the first threadID match, and needs aiAwake to have
    /// filled _subThread.
    /// </summary>
    public AiThreadRealTime FindThread(int threadID) {
        for (int i = 0; i != _subThread.Length; ++i) {
            if (_subThread[i].threadID == threadID){
                return _subThread[i];
            }
        }
        return null;
    }
    //<<<--- 触发器AnimationEvent调用[start] --->>>
    private AudioClip getAudioClip(int audioSID) {
        // Returns the first entry whose sid matches and whose clip is set. An entry with a null
        // clip is skipped, so a later entry with the same sid can still match.
        if (_unityAiLinkData._audioList != null) {
            for (int i = 0; i != _unityAiLinkData._audioList.Length; ++i) {
                if ((_unityAiLinkData._audioList[i]._sid == audioSID) && (_unityAiLinkData._audioList[i]._clip != null)) {
                    return _unityAiLinkData._audioList[i]._clip;
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Returns the first waggle with a matching sid, or null when none matches or the list is
    /// absent.
    /// </summary>
    private GameStruct.Waggle getCameraWaggel(int sid) {
        if (_unityAiLinkData._cameraWaggels != null) {
            for (int i = 0; i != _unityAiLinkData._cameraWaggels.Length; ++i) {
                if (_unityAiLinkData._cameraWaggels[i].sid == sid) {
                    return _unityAiLinkData._cameraWaggels[i];
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Only unregisters the link from the service; the InputControlLink component itself stays on
    /// the object.
    /// </summary>
    public void ClearInputControlLink() {
        InputControlLink inputControlLink = this.GetComponent<InputControlLink>();
        if (inputControlLink != null) {
            InputControlService.RemoveLink(inputControlLink);
        }
    }
    /// <summary>
    /// Updates every TriggerBox among the descendants at any depth; a TriggerBox on the root object
    /// is not included.
    /// </summary>
    public void UpdateTirggerBoxLastPos() {
        updateTirggerBoxLastPos(base.transform);
    }
    private void updateTirggerBoxLastPos(Transform tran) {
        for (int i = 0; i != tran.childCount; ++i) {
            Transform childTran = tran.GetChild(i);
            TriggerBox triggerBox = childTran.GetComponent<TriggerBox>();
            if (triggerBox != null) {
                triggerBox.UpdateLastPos();
            }
            updateTirggerBoxLastPos(childTran);
        }
    }
    /// <summary>
    /// Entry points called from Animator events; they pass null parameters and ignore results.
    /// </summary>
    public void AnimationEvent_CallAiGroup(int callAiGroupId) {
        CallAiGroup(callAiGroupId, null);
    }
    public void AnimationEvent_JmpAiGroup(int jmpAiGroupId) {
        JmpAiGroup(jmpAiGroupId, null);
    }
    /// <summary>
    /// Parses the same "TriggerName|ChannelName" format as Trigger(string), but tags the source as
    /// Animator.
    /// </summary>
    public void AnimationEvent_Trigger(string triggerInfo) {
        string[] splitInfo = triggerInfo.Split('|');
        if (splitInfo.Length == 2) {
            ThreadDefine.Trigger trigger = ThreadDefine.GetTriggerForName(splitInfo[0]);
            Trigger(GameEnum.TriggerSource.Animator, trigger, splitInfo[1], null);
        }
    }
    public void AnimationEvent_TriggerEnum(ThreadDefine.TriggerSelect triggerSelect) {
        ThreadDefine.Trigger t;
        int c;
        ThreadDefine.TriggerSelectToTriggerData(triggerSelect, out t, out c);
        Trigger(GameEnum.TriggerSource.Animator, t, c, null);
    }
    public void AnimationEvent_PlayEffect(int effectID) {
        PlayEffect(effectID);
    }
    public void AnimationEvent_SoundLowClip(AudioClip audioClip) {
        AudioManager.PlaySoundLow(audioClip);
    }
    public void AnimationEvent_SoundHightClip(AudioClip audioClip) {
        AudioManager.PlaySoundHight(audioClip);
    }
    public void AnimationEvent_MusicClip(AudioClip audioClip) {
        AudioManager.PlayMusic(audioClip, false);
    }
    public void AnimationEvent_MusicClipAndLoop(AudioClip audioClip) {
        AudioManager.PlayMusic(audioClip, true);
    }
    public void AnimationEvent_SoundLow(int audioId) {
        AudioClip clip = getAudioClip(audioId);
        if (clip != null) {
            AudioManager.PlaySoundLow(clip);
        }
    }
    public void AnimationEvent_SoundHight(int audioId) {
        AudioClip clip = getAudioClip(audioId);
        if (clip != null) {
            AudioManager.PlaySoundHight(clip);
        }
    }
    public void AnimationEvent_Music(int audioId) {
        AudioClip clip = getAudioClip(audioId);
        if (clip != null) {
            AudioManager.PlayMusic(clip, false);
        }
    }

    /// <summary>
    /// Picks one id from a "|"-separated list. The integer Random.Range excludes its upper bound,
    /// so the index runs from 0 to Length - 1. For example, "3|7|9" plays effect 3, 7 or 9 with
    /// equal chance.
    /// </summary>
    public void AnimationEvent_PlayEffectRandom(string range) {
        string[] sr = range.Split('|');
        if (sr.Length > 0) {
            int rindex = UnityEngine.Random.Range(0, sr.Length);
            int effectID = System.Convert.ToInt32(sr[rindex]);
            AnimationEvent_PlayEffect(effectID);
        }
    }
    /// <summary>
    /// Returns early on an empty string, then picks one audio id from the list the same way as the
    /// effect variant.
    /// </summary>
    public void AnimationEvent_SoundLowRandom(string range) {
        if (range.Equals(string.Empty)) {
            return;
        }
        string[] sr = range.Split('|');
        if (sr.Length > 0) {
            int rindex = UnityEngine.Random.Range(0, sr.Length);
            int effectID = System.Convert.ToInt32(sr[rindex]);
            AnimationEvent_SoundLow(effectID);
        }
    }
    public void AnimationEvent_SoundHightRandom(string range) {
        if (range.Equals(string.Empty)) {
            return;
        }
        string[] sr = range.Split('|');
        if (sr.Length > 0) {
            int rindex = UnityEngine.Random.Range(0, sr.Length);
            int effectID = System.Convert.ToInt32(sr[rindex]);
            AnimationEvent_SoundHight(effectID);
        }
    }
    public void AnimationEvent_MusicRandom(string range) {
        string[] sr = range.Split('|');
        if (sr.Length > 0) {
            int rindex = UnityEngine.Random.Range(0, sr.Length);
            int effectID = System.Convert.ToInt32(sr[rindex]);
            AnimationEvent_Music(effectID);
        }
    }
    /// <summary>
    /// Does nothing when there is no scene camera, no waggle with this sid, or no CameraAi on the
    /// camera.
    /// </summary>
    public void AnimationEvent_CameraWaggle(int sid) {
        if (this.sceneNodeManage.sceneCamera == null) {
            return;
        }
        GameStruct.Waggle waggle = getCameraWaggel(sid);
        if(waggle != null) {
            CameraAi cameraAi = this.sceneNodeManage.sceneCamera.GetComponent<CameraAi>();
            if (cameraAi != null) {
                cameraAi.ExecuteWaggle(waggle);
            }
        }
    }
    //<<<--- 触发器AnimationEvent调用[end] --->>>
    public float aiTime {
        // Shared clock for halt time and gravity. It uses unscaled time in UI mode, so those keep
        // advancing during a pause, and fixedTime otherwise.
        get {
            if (_isUI) {
                return UnityEngine.Time.unscaledTime;
            }
            return UnityEngine.Time.fixedTime;
        }
    }
    /// <summary>
    /// Follows the same UI rule as aiTime, giving the unscaled frame delta or the fixed step.
    /// </summary>
    public float aiDeltaTime {
        get {
            if (_isUI) {
                return UnityEngine.Time.unscaledDeltaTime;
            }
            return UnityEngine.Time.fixedDeltaTime;
        }
    }

    //Attack
    //------------
    private int __equipAttack;
    /// <summary>
    /// Stored raw; the levelAttack getter applies the floor on read, and attackPower does not.
    /// </summary>
    private float __levelAttack;
    private float __geniusAttack;
    //------------
    public int equipAttack {
        get { return __equipAttack; }
        set { __equipAttack = value; }
    }
    /// <summary>
    /// Reads are floored at 1, so a stored 0.5 reads as 1 and a stored 3 reads as 3.
    /// </summary>
    public float levelAttack {
        get{
            if (__levelAttack > 1f) {
                return __levelAttack;
            }
            return 1f;
        }
        set { __levelAttack = value; }
    }
    public float geniusAttack {
        get { return __geniusAttack; }
        set { __geniusAttack = value; }
    }
    /// <summary>
    /// Sums the raw fields, so levelAttack's read floor is not applied; the total is floored at 1
    /// instead. For example, equip 5 + level 0.5 + genius 2 gives 7.5, and all zeros give 1.
    /// </summary>
    public float attackPower {
        get {
            float powerTotalNar = __equipAttack + __levelAttack + __geniusAttack;
            if (powerTotalNar > 1f) {
                return powerTotalNar;
            }
            return 1f;
        }
    }
    //Role Data
    //------------
    private int __baseHp;
    private int __level;
    public int __exp;
    //------------
    public int baseHp {
        get { return __baseHp; }
        set { __baseHp = value; }
    }
    public int level {
        get { return __level; }
        set { __level = value; }
    }
    public int exp {
        get { return __exp; }
        set { __exp = value; }
    }


    //回调
    public UnityAiCallBack aiCallBack {
        // Each read looks the component up again, and the component is added on first use.
        get {
            UnityAiCallBack cb = this.GetComponent<UnityAiCallBack>();
            if(cb == null) {
                cb = this.gameObject.AddComponent<UnityAiCallBack>();
            }
            return cb;
        }
    }

    //Platform Logic Gravitation
    private Vector3 _newPos;
    /// <summary>
    /// Off until ResumeGravitation, so by default no fall is applied.
    /// </summary>
    private bool _openGravitation;
    private bool _skipGravitation;
    /// <summary>
    /// Fall phase in radians, capped at 1.5. This keeps sin below 1, so the drop per tick tops out
    /// at about 0.997 units.
    /// </summary>
    private float _passTime;
    private State _state;
    private float _last;
    private float _startTime;

    public enum State {
        None,
        Update,
    }

    private void GravitationAwake() {
    }

    private void GravitationStart() {
    }
    /// <summary>
    /// Moves only while gravitation is open, not skipped, and the object is off the floor. The
    /// first airborne tick only arms the state. Each later tick adds dt * _speed to the phase and
    /// lowers Y by sin(phase). With speed 0.5 and dt 0.02 the phase grows by 0.01 per tick, so the
    /// drop starts near 0.01 and grows until the cap. Landing resets the state, so the next fall
    /// starts slow again.
    /// </summary>
    private void GravitationUpdate() {
        // Non-UI objects stop falling while Time.timeScale is 0.
        if (!_isUI && Time.timeScale == 0) {
            return;
        }

        if (_openGravitation && !_skipGravitation) {
            if (!isOnFloor) {
                switch (_state) {
                    case State.None:
                        _passTime = 0;
                        _state = State.Update;
                        _newPos = new Vector3();
                        _startTime = aiTime;
                        break;
                    case State.Update:
                        // _startTime holds the previous tick's time, so dt is the time since the
                        // last update rather than since the fall began.
                        float dt = aiTime - _startTime; 
                        _startTime = aiTime;
                        _passTime += (dt * _speed);
                        if (_passTime > 1.5f) {
                            _passTime = 1.5f;
                        }
                        float y = (float)Math.Sin(_passTime);
                        _newPos.x = this.transform.position.x;
                        _newPos.y = this.transform.position.y - y;
                        _newPos.z = this.transform.position.z;
                        this.transform.position = _newPos;
                        break;
                }
            }else {
                _state = State.None;
            }
        }
    }
    private void GravitationLateUpdate() {
    }
    /// <summary>
    /// Changes only the rate at which the fall phase grows; it does not affect a fall's current
    /// phase.
    /// </summary>
    public void SetGravitationSpeed(float speed) {
        _speed = speed;
    }
    /// <summary>
    /// Also resets the state, so the next resume begins a new fall from phase 0.
    /// </summary>
    public void StopGravitation() {
        _openGravitation = false;
        _state = State.None;
    }
    /// <summary>
    /// Resets the state and clock, so the fall restarts from phase 0 instead of continuing at full
    /// speed.
    /// </summary>
    public void ResumeGravitation() {
        _state = State.None;
        _startTime = aiTime;
        _openGravitation = true;
    }
    /// <summary>
    /// On leaving skip mode the clock is reset, so the time spent skipped is not counted as one
    /// large dt on the next tick.
    /// </summary>
    public void SkipGravitation(bool b) {
        if (_skipGravitation && !b) {
            _startTime = aiTime;
        }
        _skipGravitation = b;
    }
    public bool GetSkipGravitation() {
        return _skipGravitation;
    }
    //--------------------------
    public void CalculateMaxHP(int heroSid) {
        // Rebuilds the max from __hp plus the RoleGenius _增加HP上限 bonus plus the hero level table.
        // The level index is clamped to the table, so 5 levels at level 7 uses index 4. Current HP
        // is left as is until it is next written.
        _maxHP = __hp;
        RoleGenius role = this.GetComponent<RoleGenius>();
        PlayerHeroData.HeroDefine heroDefine = PlayerHeroData.single.GetHeroDefineForNameSid(heroSid);
        GameDataSave.HeroAttribute heroAtt = GameDataSave.currPlayerData.GetHeroAttributeForSid(heroSid);
        if (role == null) {
            role = this.gameObject.AddComponent<RoleGenius>();
        }
        if (role != null) {
            role.Apply(heroAtt);
            _maxHP += role._增加HP上限;
        }
        if (heroDefine != null && heroAtt != null) {
            int levell = Mathf.Min(heroDefine.levels.Length - 1, heroAtt.level);
            _maxHP += heroDefine.levels[levell].hp;
        }
    }
    /// <summary>
    /// Resets genius attack and rebuilds it from RoleGenius, then replaces level attack from the
    /// table. Equip attack comes from the first equip whose sid matches equipSid and is left
    /// unchanged if none match. The loop runs hEquip.Length times but indexes heroDefine.equips, so
    /// both arrays need at least that many entries.
    /// </summary>
    public void CalculateAttack(int heroSid) {
        RoleGenius role = this.GetComponent<RoleGenius>();
        PlayerHeroData.HeroDefine heroDefine = PlayerHeroData.single.GetHeroDefineForNameSid(heroSid);
        GameDataSave.HeroAttribute heroAtt = GameDataSave.currPlayerData.GetHeroAttributeForSid(heroSid);
        __geniusAttack = 0f;
        if (role == null) {
            role = this.gameObject.AddComponent<RoleGenius>();
        }
        if (role != null) {
            role.Apply(heroAtt);
            __geniusAttack += role._增加攻击力;
        }
        if (heroDefine != null && heroAtt != null) {
            int levell = Mathf.Min(heroDefine.levels.Length - 1, heroAtt.level);
            __levelAttack = heroDefine.levels[levell].attack;
            for (int i = 0; i != heroAtt.hEquip.Length; ++i) {
                if (heroAtt.equipSid == heroDefine.equips[i].sid) {
                    __equipAttack = heroDefine.equips[i].addAttck;
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Same as CalculateMaxHP but reads the entry for level + 1, still clamped to the table end. It
    /// does not add a missing RoleGenius, and it overwrites the live _maxHP.
    /// </summary>
    public void CalculateNextLevelMaxHP(int heroSid) {
        _maxHP = __hp;
        RoleGenius role = this.GetComponent<RoleGenius>();
        PlayerHeroData.HeroDefine heroDefine = PlayerHeroData.single.GetHeroDefineForNameSid(heroSid);
        GameDataSave.HeroAttribute heroAtt = GameDataSave.currPlayerData.GetHeroAttributeForSid(heroSid);
        if (role != null) {
            role.Apply(heroAtt);
            _maxHP += role._增加HP上限;
        }
        if (heroDefine != null && heroAtt != null) {
            int levell = Mathf.Min(heroDefine.levels.Length - 1, heroAtt.level + 1);
            _maxHP += heroDefine.levels[levell].hp;
        }
    }
    /// <summary>
    /// The next-level counterpart of CalculateAttack; it overwrites the live attack fields and
    /// skips RoleGenius when the component is absent.
    /// </summary>
    public void CalculateNextLevelAttack(int heroSid) {
        RoleGenius role = this.GetComponent<RoleGenius>();
        PlayerHeroData.HeroDefine heroDefine = PlayerHeroData.single.GetHeroDefineForNameSid(heroSid);
        GameDataSave.HeroAttribute heroAtt = GameDataSave.currPlayerData.GetHeroAttributeForSid(heroSid);
        __geniusAttack = 0f;
        if (role != null) {
            role.Apply(heroAtt);
            __geniusAttack += role._增加攻击力;
        }
        if (heroDefine != null && heroAtt != null) {
            int levell = Mathf.Min(heroDefine.levels.Length - 1, heroAtt.level + 1);
            __levelAttack = heroDefine.levels[levell].attack;
            for (int i = 0; i != heroAtt.hEquip.Length; ++i) {
                if (heroAtt.equipSid == heroDefine.equips[i].sid) {
                    __equipAttack = heroDefine.equips[i].addAttck;
                    break;
                }
            }
        }
    }
    //--------------------------
    private int _maxHP = int.MaxValue;
    /// <summary>
    /// _maxHP starts at int.MaxValue, so HP writes made before any max is set are effectively not
    /// capped.
    /// </summary>
    public int maxHP { 
        get { return _maxHP; }
        set { _maxHP = value; }
    }
    /// <summary>
    /// Current HP over max as a float; for example, 30 of 120 gives 0.25. A max of 0 gives Infinity
    /// or NaN under float division.
    /// </summary>
    public float HpScale {
        get { return (float) HP / (float) _maxHP; }
    }
    /// <summary>
    /// The max is set first, so the new HP is capped against the new max rather than the old one.
    /// </summary>
    public void SetHP(int hp, int maxHp) {
        _maxHP = maxHp;
        HP = hp;
    }
    private DataUnit __hpDataUnit;
    /// <summary>
    /// Backed by base data slot 0 once aiAwake has taken that unit, otherwise by __hp. Writes are
    /// capped only from above: with max 100, setting 150 stores 100, while negative values pass
    /// through unchanged.
    /// </summary>
    public int HP {
        get {
            if (__hpDataUnit != null) {
                return __hpDataUnit._intV;
            }else{
                return __hp;
            }
        }
        set {
            if (__hpDataUnit != null) {
                __hpDataUnit._intV = Mathf.Min(_maxHP, value);
            } else {
                __hp = Mathf.Min(_maxHP, value);
            }
        }
    }
    //--------------------------
    private float _haltTime_end;
    /// <summary>
    /// Ends a halt once aiTime reaches the stored end and restores Animator speed to 1; an end of 0
    /// means no halt is active.
    /// </summary>
    private void HaltTime_FixedUpdate() {
        if (_haltTime_end != 0f && _haltTime_end <= aiTime) {
            _haltTime_end = 0;
            Animator anim = this.GetComponent<Animator>();
            if (anim != null) {
                anim.speed = 1f;
            }
        }
    }
    public bool isHaltTime {
        get { return _haltTime_end != 0f; }
    }
    /// <summary>
    /// The first nonzero value freezes the Animator and sets end = now + value; later values extend
    /// that end. At aiTime 10, adding 0.2 gives 10.2, and adding 0.1 more gives 10.3. Assigning 0
    /// does nothing; CleanHaltTime ends a halt early.
    /// </summary>
    public float addHaltTime {
        get { return _haltTime_end; }
        set {
            if (value != 0f) {
                if (_haltTime_end == 0f) {
                    Animator anim = this.GetComponent<Animator>();
                    if (anim != null) {
                        anim.speed = 0f;
                    }
                    _haltTime_end = aiTime + value;
                } else {
                    _haltTime_end += value;
                }
            }
        }
    }
    /// <summary>
    /// Starts a halt like addHaltTime, but while halted it keeps the later end. At aiTime 10 with
    /// an end of 10.3, setting 0.2 keeps 10.3 and setting 0.5 gives 10.5.
    /// </summary>
    public float maxHaltTime {
        get { return _haltTime_end; }
        set {
            if (value != 0f) {
                if (_haltTime_end == 0f) {
                    Animator anim = this.GetComponent<Animator>();
                    if (anim != null) {
                        anim.speed = 0f;
                    }
                    _haltTime_end = aiTime + value;
                } else {
                    _haltTime_end = Math.Max(_haltTime_end, aiTime + value);
                }
            }
        }
    }
    /// <summary>
    /// Ends a halt at once whether or not one is active; Animator speed is forced back to 1.
    /// </summary>
    public void CleanHaltTime() {
        Animator anim = this.GetComponent<Animator>();
        if (anim != null) {
            anim.speed = 1f;
        }
        _haltTime_end = 0f;
    }
    //--------------------------
    public int __noFloor;
    /// <summary>
    /// Taken from user data slot 1000 in aiAwake; when present, it overrides the counter for
    /// isOnFloor.
    /// </summary>
    private DataUnit __noFloorDu;
    /// <summary>
    /// Counts nested contacts: each true adds one and each false subtracts one. The object is on
    /// the floor while the count is positive, so touching two surfaces and leaving one still reads
    /// as on the floor.
    /// </summary>
    public void SetOnFloor(bool on) {
        if (on) {
            __noFloor++;
        }else{
            __noFloor--;
        }
        // Mirrors the count into slot 1000 as 1 or 0, so thread code reading user data sees the
        // same state.
        if (__noFloorDu != null) {
            if (__noFloor > 0) {
                __noFloorDu._intV = 1;
            } else {
                __noFloorDu._intV = 0;
            }
        }
    }
    /// <summary>
    /// Reads the mirrored slot when it exists, so a direct write to slot 1000 overrides the counter
    /// until SetOnFloor runs again.
    /// </summary>
    public bool isOnFloor {
        get {
            if (__noFloorDu != null) {
                return __noFloorDu._intV != 0;
            }
            return (__noFloor > 0);
        }
    }
}
