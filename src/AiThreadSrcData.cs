using System;

/// <summary>
/// Source data of one script thread: its event groups. The thread starts in the first group that
/// is bound to no trigger and no mutex; the other groups are reached by Jmp/Call (by _groupId), by
/// triggers (_trigger, _triggerType, _channel) or by mutexes (_mutexId).
/// </summary>
[Serializable]
public class AiThreadSrcData
{
    [Serializable]
    public class EventGroup
    {
        public int _groupId;                        //组ID
        public bool _trigger;                       //是否由触发器启动
        public ThreadDefine.Trigger _triggerType;
        public int _channel;
        public int _mutexId = -1;                   //互斥ID, -1 没有
        public UnityAIEventData[] _events;
    }

    public int _threadId;
    public bool _defaultRun;
    public EventGroup[] _eventGroups;
}
