/*
 * Steps through one event group's events one at a time for an AI on the real-time thread. Update
 * either starts the event at _IP, after copying cloned userData or baseData values into its
 * parameter list, or keeps driving the event already running, and returns that event's state to
 * the caller. The caller must call ClearRealTimeEvent when an event finishes so the next Update
 * moves on; once _IP passes the last event, Update returns ExitGroup. Loop rewinds _IP so the
 * group can run again.
 */
using UnityEngine;

[ES3Serializable]
public class RealTimeGroupExecute
{
    public AiThreadSrcData.EventGroup _srcEventGroup;
    UnityAIEvent _realTimeEvent;
    public int _IP;
    public DataList _groupParameter;
    public bool _delete = false;
    public bool _exitGroupUpdate = false;
    public static int s_track_group_Id;
    public static int s_track_group_Ip;
    /// <summary>
    /// Only the group data and shared parameters are set; _IP starts at 0 and no event is running.
    /// </summary>
    public static RealTimeGroupExecute Create(AiThreadSrcData.EventGroup eventGroup, DataList groupParameter)
    {
        return new RealTimeGroupExecute() { _srcEventGroup = eventGroup, _groupParameter = groupParameter };
    }
    public UnityAIEvent currRealTimeEvent
    {
        get { return _realTimeEvent; }
    }
    /// <summary>
    /// Only rewinds the index; an event still held in _realTimeEvent keeps running until it is
    /// cleared.
    /// </summary>
    public void Loop()
    {
        _IP = 0;
    }
    public UAiEventState Update(UnityAI unityAI, AiThreadRealTime threadRealTime)
    {
        if (_realTimeEvent==null)
        {
            if (_srcEventGroup._events.Length > _IP)
            {
                // _IP advances before the script is created, so an event whose class hash fails is
                // skipped on the next call rather than retried.
                UnityAIEventData NextEvent = _srcEventGroup._events[_IP++];
                _realTimeEvent = UnityAIClass.NewScript(NextEvent._aiclassHash);
                if (_realTimeEvent == null)
                {
                    Debug.LogError("no find classHash ID" + NextEvent._aiclassHash);
                    return UAiEventState.ExitEvent;
                }
                switch (NextEvent._fieldChangeType)
                {
                    case UnityAIEventData.FieldChangeType.UserData:
                        if (NextEvent._fieldChangeArray != null)
                        {
                            for (int i = 0; i != NextEvent._fieldChangeArray.Length; i++)
                            {
                                int dstParamId = NextEvent._fieldChangeArray[i].dstParamId;
                                int srcFieldId = NextEvent._fieldChangeArray[i].srcFieldId;
                                // Writes into the group's own event data, so the copied values
                                // stay in that _dataList after this event ends.
                                NextEvent._dataList[dstParamId] = unityAI.userData[srcFieldId].Clone();
                            }
                        }
                        break;
                    case UnityAIEventData.FieldChangeType.BaseData:
                        if (NextEvent._fieldChangeArray != null)
                        {
                            for (int i = 0; i != NextEvent._fieldChangeArray.Length; i++)
                            {
                                int dstParamId = NextEvent._fieldChangeArray[i].dstParamId;
                                int srcFieldId = NextEvent._fieldChangeArray[i].srcFieldId;
                                NextEvent._dataList[dstParamId] = unityAI.baseData[srcFieldId].Clone();
                            }
                        }
                        break;
                    default:
                        break;
                }
                return _realTimeEvent.FirstUpdate(unityAI, threadRealTime, NextEvent._dataList, _groupParameter);
            }
            else
            {
                // Example: with three events, _IP is 3 once the third event has started, so
                // IsLastGroupEvent already reports true; after that event is cleared, the next
                // call lands here.
                return UAiEventState.ExitGroup;
            }
        }
        else if (_realTimeEvent != null)
        {
            return _realTimeEvent.ReUpdate(unityAI, threadRealTime);
        }
        else
        {
            return UAiEventState.ExitGroup;
        }
    }
    public void ClearRealTimeEvent()
    {
        _realTimeEvent = null;
    }
    public bool IsLastGroupEvent()
    {
        return _srcEventGroup._events.Length <= _IP;
    }
}
