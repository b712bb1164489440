/*
 * Counts the blocking records written into unityAI.lastBlockingMonitor, as UAiBlockingRecord does,
 * and plays an entry's effect when the running count equals its timesTrigger. Each ReUpdate
 * compares lastTime with the value it saw last, and a new value adds that record's times to
 * _index. The count returns to 0 once more than Data.time has passed between the last record and
 * sceneNodeTime.
 */
using UnityEngine;
using System;
using static GameStruct;
using GameDefine;

public class UAiBlockingMonitor : UnityAIEvent
{
    public enum TriggerType
    {
        Effect,
        IP,
    }

    [Serializable]
    public class Entry
    {
        public TriggerType triggerType;
        public int timesTrigger;

        public int effectId;
        public UnityAiIndicator.IPtype ipType;
        public int groupId;
    }

    [Serializable]
    public class Data : DataUnit.UserObject
    {
        public float time;
        public bool order;
        public Entry[] entrys;

    }

    float _lastAttackOtherTime;
    UAiBlockingMonitor.Data _data;
    int _index = 0;

    GameStruct.CountMonitor _killMonitor;


    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        _data = (DataUnit.UserObject)parameter[0] as UAiBlockingMonitor.Data;
        // A missing Data object, a zero time window or an empty entry array ends the event at
        // once.
        if (_data == null)
        {
            return UAiEventState.ExitEvent;
        }
        if (_data.time == 0)
        {
            return UAiEventState.ExitEvent;
        }
        if (_data.entrys.Length == 0)
        {
            return UAiEventState.ExitEvent;
        }

        // Taking the current lastTime here keeps records made before the event started out of the
        // count.
        _lastAttackOtherTime = unityAI.lastBlockingMonitor.lastTime;
        return ReUpdate(unityAI, threadRealTime);
    }

    public override UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime)
    {
        if (_lastAttackOtherTime != unityAI.lastBlockingMonitor.lastTime)
        {
            _lastAttackOtherTime = unityAI.lastBlockingMonitor.lastTime;
            // Example: with _index at 1 and two new records, ordered mode checks counts 2 and 3
            // and plays entries for both. Unordered mode jumps to 3 and plays only entries with
            // timesTrigger 3. Every entry matching a count plays, duplicates included.
            if (_data.order)
            {
                for (int i = 0; i != unityAI.lastBlockingMonitor.times; i++)
                {
                    _index += 1;
                    for (int j = 0; j != _data.entrys.Length; j++)
                    {
                        if (_data.entrys[j].timesTrigger == _index)
                        {
                            unityAI.PlayEffect(_data.entrys[j].effectId);
                        }
                    }
                }
            }
            else
            {
                _index += unityAI.lastBlockingMonitor.times;
                for (int j = 0; j != _data.entrys.Length; j++)
                {
                    if (_data.entrys[j].timesTrigger == _index)
                    {
                        unityAI.PlayEffect(_data.entrys[j].effectId);
                    }
                }
            }

        }

        if (_index != 0)
        {
            // Example: with time 2 and the last record at scene time 10, the count resets on the
            // first tick after scene time 12.
            if (_lastAttackOtherTime + _data.time < unityAI.sceneNodeTime)
            {
                _index = 0;
            }
        }

        return UAiEventState.Update | UAiEventState.Interrupt | UAiEventState.Back;
    }


}
