using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A running script thread of a UnityAI. The main line is a stack of groups: Call pushes a group,
/// the end of a group returns to its caller, Jmp replaces the whole line. Groups started by
/// triggers and mutexes run in the background beside it until they end. Each update walks the
/// main line, then the background groups; events that finish at once are chained in the same
/// update, and the walk of a group stops at the first event that stays.
/// </summary>
public class AiThreadRealTime
{
    public enum ThreadState
    {
        run,
        suspend,        //未启动
        stop,           //结束
        awaitOrders,    //挂起,等待命令
    }

    /// <summary>
    /// The main line; Front() is the group being run, null when the line is empty.
    /// </summary>
    public class ExecuteStack
    {
        private List<RealTimeGroupExecute> _executes = new List<RealTimeGroupExecute>();

        public RealTimeGroupExecute Front()
        {
            if (_executes.Count == 0)
            {
                return null;
            }
            return _executes[_executes.Count - 1];
        }
        public int Count
        {
            get { return _executes.Count; }
        }
        public void Push(RealTimeGroupExecute execute)
        {
            _executes.Add(execute);
        }
        public void Remove(RealTimeGroupExecute execute)
        {
            _executes.Remove(execute);
        }
        public RealTimeGroupExecute[] ToArray()
        {
            return _executes.ToArray();
        }
    }

    private enum WalkResult
    {
        Stay,       //停在当前事件,下一帧继续
        Popped,     //主线的组结束,回到调用者
        Stop,       //这一帧不再走
    }

    private const int c_maxWalkStep = 256;
    private const int c_maxUpdateDepth = 8;
    private const int c_maxCallDepth = 32;

    private AiThreadSrcData _src;
    private ThreadState _threadState;
    private ExecuteStack _mainExecute = new ExecuteStack();
    private List<RealTimeGroupExecute> _triggerBackground = new List<RealTimeGroupExecute>();
    /// <summary>
    /// Groups whose event is running now; nested updates leave them to the walk that runs them.
    /// </summary>
    private List<RealTimeGroupExecute> _walking = new List<RealTimeGroupExecute>();
    private AiThreadSrcData.EventGroup _lastTriggerGroup;
    private bool _awake;
    private bool _start;
    private int _updateDepth;
    private bool _closeUpdate;

    public static AiThreadRealTime Create(AiThreadSrcData src, ThreadState state)
    {
        return new AiThreadRealTime() { _src = src, _threadState = state };
    }
    public int threadID
    {
        get { return _src != null ? _src._threadId : -1; }
    }
    public ExecuteStack mainExecute
    {
        get { return _mainExecute; }
    }
    public AiThreadSrcData.EventGroup lastTriggerGroup
    {
        get { return _lastTriggerGroup; }
    }
    public ThreadState GetThreadState()
    {
        return _threadState;
    }

    /// <summary>
    /// Puts the first group bound to no trigger and no mutex on the main line; nothing runs yet.
    /// </summary>
    public void UpdateAwake(UnityAI unityAI)
    {
        _awake = true;
        AiThreadSrcData.EventGroup group = FindGroup(g => !g._trigger && g._mutexId == -1);
        if (group != null)
        {
            _mainExecute.Push(RealTimeGroupExecute.Create(group, null));
        }
    }
    /// <summary>
    /// The first walk, before the first frame.
    /// </summary>
    public void UpdateStart(UnityAI unityAI)
    {
        _start = true;
        UpdateThread(unityAI);
    }
    public void UpdateThread(UnityAI unityAI)
    {
        if (_src == null || _threadState != ThreadState.run || _updateDepth >= c_maxUpdateDepth)
        {
            return;
        }
        BeginUpdate();
        try
        {
            // Groups triggered during this walk have had their first walk already.
            RealTimeGroupExecute[] background = _triggerBackground.ToArray();
            RealTimeGroupExecute front;
            while ((front = _mainExecute.Front()) != null && !_walking.Contains(front) && Walk(unityAI, front, true) == WalkResult.Popped)
            {
            }
            for (int i = 0; i != background.Length; ++i)
            {
                if (_triggerBackground.Contains(background[i]) && !_walking.Contains(background[i]))
                {
                    Walk(unityAI, background[i], false);
                }
            }
        }
        finally
        {
            _updateDepth--;
        }
    }

    /// <summary>
    /// Ends every group without interrupting its event; waiters see _delete.
    /// </summary>
    public void DestroyClear()
    {
        foreach (RealTimeGroupExecute execute in _mainExecute.ToArray())
        {
            EndExecute(execute);
        }
        foreach (RealTimeGroupExecute execute in _triggerBackground.ToArray())
        {
            EndExecute(execute);
        }
        _lastTriggerGroup = null;
        _threadState = ThreadState.stop;
    }

    /// <summary>
    /// run starts a thread that has not started (or was stopped) from its first group; stop ends
    /// every group; suspend and awaitOrders keep every group where it is until run.
    /// </summary>
    public void SetThreadState(ThreadState state, UnityAI unityAI, AiThreadRealTime requester)
    {
        _threadState = state;
        switch (state)
        {
            case ThreadState.run:
                if (!_awake)
                {
                    UpdateAwake(unityAI);
                }
                if (!_start)
                {
                    UpdateStart(unityAI);
                }
                break;
            case ThreadState.stop:
                foreach (RealTimeGroupExecute execute in _mainExecute.ToArray())
                {
                    DiscardExecute(unityAI, execute);
                }
                foreach (RealTimeGroupExecute execute in _triggerBackground.ToArray())
                {
                    DiscardExecute(unityAI, execute);
                }
                _awake = false;
                _start = false;
                break;
        }
    }

    public bool Trigger(GameEnum.TriggerSource src, UnityAI unityAI, ThreadDefine.Trigger type, int channel, DataList parameter)
    {
        return TriggerWait(src, unityAI, type, channel, parameter) != null;
    }
    /// <summary>
    /// Starts the group bound to the trigger and channel and runs it at once as far as it goes;
    /// returns it (maybe already ended), or null when this thread has no such group.
    /// </summary>
    public RealTimeGroupExecute TriggerWait(GameEnum.TriggerSource src, UnityAI unityAI, ThreadDefine.Trigger type, int channel, DataList parameter)
    {
        AiThreadSrcData.EventGroup group = FindGroup(g => g._trigger && g._triggerType == type && g._channel == channel);
        if (group == null)
        {
            return null;
        }
        _lastTriggerGroup = group;
        return StartBackground(unityAI, group, parameter);
    }
    /// <summary>
    /// Starts the group bound to the mutex; the mutex stays held while that group runs.
    /// </summary>
    public void TriggerMutex(UnityAI unityAI, int mutexId)
    {
        AiThreadSrcData.EventGroup group = FindGroup(g => g._mutexId != -1 && g._mutexId == mutexId);
        if (group != null)
        {
            StartBackground(unityAI, group, null);
        }
    }
    public bool FindTriggerMutex(UnityAI unityAI, int mutexId)
    {
        return _triggerBackground.Exists(e => e._srcEventGroup._mutexId != -1 && e._srcEventGroup._mutexId == mutexId);
    }

    /// <summary>
    /// Interrupts and ends every background group except those whose event is running now (the
    /// requesting one among them). The main line is left alone.
    /// </summary>
    public void DeleteAllTriggerBackground(UnityAI unityAI, AiThreadRealTime requester)
    {
        foreach (RealTimeGroupExecute execute in _triggerBackground.ToArray())
        {
            if (!_walking.Contains(execute))
            {
                DiscardExecute(unityAI, execute);
            }
        }
    }

    /// <summary>
    /// Replaces the main line by the group; it runs from the next walk. The running event is not
    /// interrupted here (the indicators do it).
    /// </summary>
    public bool Jmp(int groupId, DataList groupParameter)
    {
        AiThreadSrcData.EventGroup group = FindGroup(g => g._groupId == groupId);
        if (group == null)
        {
            return false;
        }
        foreach (RealTimeGroupExecute execute in _mainExecute.ToArray())
        {
            EndExecute(execute);
        }
        _mainExecute.Push(RealTimeGroupExecute.Create(group, groupParameter));
        return true;
    }
    /// <summary>
    /// Puts the group in front of the main line; when it ends, the caller goes on with its next
    /// event.
    /// </summary>
    public bool Call(int groupId, DataList groupParameter)
    {
        AiThreadSrcData.EventGroup group = FindGroup(g => g._groupId == groupId);
        if (group == null)
        {
            return false;
        }
        if (_mainExecute.Count >= c_maxCallDepth)
        {
            Debug.LogError("thread " + threadID + " call depth over " + c_maxCallDepth + ", group " + groupId);
            return false;
        }
        _mainExecute.Push(RealTimeGroupExecute.Create(group, groupParameter));
        return true;
    }

    private AiThreadSrcData.EventGroup FindGroup(System.Predicate<AiThreadSrcData.EventGroup> match)
    {
        if (_src == null || _src._eventGroups == null)
        {
            return null;
        }
        return System.Array.Find(_src._eventGroups, match);
    }
    private void BeginUpdate()
    {
        if (_updateDepth == 0)
        {
            _closeUpdate = false;
        }
        _updateDepth++;
    }
    /// <summary>
    /// A group started again while it still runs is ended first, so a trigger fired every frame
    /// does not pile up runs.
    /// </summary>
    private RealTimeGroupExecute StartBackground(UnityAI unityAI, AiThreadSrcData.EventGroup group, DataList parameter)
    {
        foreach (RealTimeGroupExecute execute in _triggerBackground.ToArray())
        {
            if (execute._srcEventGroup == group)
            {
                DiscardExecute(unityAI, execute);
            }
        }
        RealTimeGroupExecute newExecute = RealTimeGroupExecute.Create(group, parameter);
        _triggerBackground.Add(newExecute);
        if (_threadState == ThreadState.run && _updateDepth < c_maxUpdateDepth)
        {
            BeginUpdate();
            try
            {
                Walk(unityAI, newExecute, false);
            }
            finally
            {
                _updateDepth--;
            }
        }
        return newExecute;
    }
    private void DiscardExecute(UnityAI unityAI, RealTimeGroupExecute execute)
    {
        if (execute.currRealTimeEvent != null && !_walking.Contains(execute))
        {
            execute.currRealTimeEvent.InterruptUpdate(unityAI, this);
        }
        EndExecute(execute);
    }
    private void EndExecute(RealTimeGroupExecute execute)
    {
        _mainExecute.Remove(execute);
        _triggerBackground.Remove(execute);
        execute.ClearRealTimeEvent();
        execute._delete = true;
        execute._exitGroupUpdate = true;
    }

    /// <summary>
    /// Runs the events of one group as far as they go in this update. Update (even with ExitEvent)
    /// keeps the event for the next frame, as does a value without ExitEvent; ExitEvent goes on
    /// with the next event, in the same frame unless NotCheckDistory or FrameRender is set or the
    /// group went back (UAiGroupLoop); ClosePrefix ends the whole walk of the thread. ExitGroup ends
    /// the group. After Jmp or Call the main line waits for the next walk; a background group ends
    /// after Jmp and goes on after Call.
    /// </summary>
    private WalkResult Walk(UnityAI unityAI, RealTimeGroupExecute execute, bool isMain)
    {
        _walking.Add(execute);
        try
        {
            for (int step = 0; ; ++step)
            {
                if (execute._delete || execute._exitGroupUpdate)
                {
                    EndExecute(execute);
                    return isMain ? WalkResult.Popped : WalkResult.Stop;
                }
                if (_closeUpdate || _threadState != ThreadState.run)
                {
                    return WalkResult.Stay;
                }
                if (step == c_maxWalkStep)
                {
                    Debug.LogError("thread " + threadID + " group " + execute._srcEventGroup._groupId + " ran " + c_maxWalkStep + " events in one update");
                    return WalkResult.Stay;
                }
                RealTimeGroupExecute.s_track_group_Id = execute._srcEventGroup._groupId;
                RealTimeGroupExecute.s_track_group_Ip = execute._IP;
                int nextIP = execute.currRealTimeEvent == null ? execute._IP + 1 : execute._IP;

                UAiEventState state = execute.Update(unityAI, this);

                if (execute._delete)
                {
                    // Ended while its event ran (Jmp, restart, stop): the result no longer counts.
                    return WalkResult.Stop;
                }
                if ((state & (UAiEventState.Jmp | UAiEventState.Call)) != 0)
                {
                    execute.ClearRealTimeEvent();
                    if (isMain)
                    {
                        return WalkResult.Stop;
                    }
                    if ((state & UAiEventState.Jmp) != 0)
                    {
                        EndExecute(execute);
                        return WalkResult.Stop;
                    }
                    continue;
                }
                if ((state & (UAiEventState.ExitGroup | UAiEventState.ExitTrggerGroup)) != 0)
                {
                    EndExecute(execute);
                    return isMain ? WalkResult.Popped : WalkResult.Stop;
                }
                if ((state & UAiEventState.Update) != 0 || (state & UAiEventState.ExitEvent) == 0)
                {
                    return WalkResult.Stay;
                }
                execute.ClearRealTimeEvent();
                if ((state & UAiEventState.ClosePrefix) != 0)
                {
                    _closeUpdate = true;
                    return WalkResult.Stop;
                }
                if (isMain && _mainExecute.Front() != execute)
                {
                    // The event called a group without saying so: the caller waits for it.
                    return WalkResult.Stop;
                }
                if ((state & (UAiEventState.NotCheckDistory | UAiEventState.FrameRender)) != 0 || execute._IP < nextIP)
                {
                    return WalkResult.Stay;
                }
            }
        }
        finally
        {
            _walking.Remove(execute);
        }
    }
}
