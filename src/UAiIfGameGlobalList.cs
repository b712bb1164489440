/*
 * Entries are checked in array order and the first Then result runs that entry's branch. With
 * blonkWait set, the check repeats on every update until some entry starts a branch; otherwise it
 * runs once.
 */
using UnityEngine;
using System;

/// <summary>
/// Checks one slot of the global AI's userData against a list of entries in order; the first entry
/// that matches starts its branch.
/// </summary>
public class UAiIfGameGlobalList : UnityAiIndicator
{
    [Serializable]
    public class Entry : DataUnit.UserObject
    {
        /// <summary>
        /// Each entry holds a comparison operator, the value compared against, and the branch type
        /// and group id handed to IpCtrl.
        /// </summary>
        public ValueOperation.Operation op;
        public DataUnit var;
        public UnityAiIndicator.IPtype ipType;
        public int gid;
    }

    [Serializable]
    public class Data : DataUnit.UserObject
    {
        /// <summary>
        /// blonkWait selects polling; userDataHashId picks the global userData slot compared by
        /// every entry.
        /// </summary>
        public bool blonkWait;
        public int userDataHashId;
        public Entry[] entrys;
    }

    /// <summary>
    /// These fields carry state between FirstUpdate and later ReUpdate calls while polling.
    /// </summary>
    Data _data;
    int _channle;
    DataList _groupParameter;
    
    //---------------------------------------------------
    // 初始化更新
    //---------------------------------------------------
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        _data = (DataUnit.UserObject)parameter[0] as Data;
        if (_data.entrys.Length == 0)
        {
            return UAiEventState.ExitEvent;
        }
        // The channel is read from parameter index -3 and passed through to IpCtrl.
        _channle = (int)parameter[-3];
        if(!_data.blonkWait)
        {
            return IndicatorRun(unityAI,_data, threadRealTime, _channle, groupParameter);
        }
        _groupParameter = groupParameter;
        // Calling ReUpdate directly lets a value that already matches start its branch without
        // waiting a tick.
        return ReUpdate(unityAI, threadRealTime);

    }

    public override UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime)
    {
        // A result other than ExitEvent means a branch was started, so the wait ends. ExitEvent,
        // including the no-match case, keeps polling.
        if (IndicatorRun(unityAI, _data, threadRealTime, _channle, _groupParameter) != UAiEventState.ExitEvent)
        {
            return UAiEventState.ExitEvent;
        }
        return UAiEventState.Update | UAiEventState.Normal;
    }

    public UAiEventState IndicatorRun(UnityAI unityAI, Data data, AiThreadRealTime threadRealTime, int channle, DataList groupParameter)
    {
        {
            DataUnit data1 = GameGlobal.unityAI.userData[data.userDataHashId];
            // If entries test below 5 and then below 10, a value of 4 runs only the first entry's
            // branch.
            for (int i = 0; i != data.entrys.Length; ++i)
            {
                DataList.CmpResult cmpRet = DataList.Cmp(data1, data.entrys[i].op, data.entrys[i].var, unityAI);
                switch (cmpRet)
                {
                    case DataList.CmpResult.Then:
                        return IpCtrl(unityAI, threadRealTime, data.entrys[i].ipType, data.entrys[i].gid, channle, groupParameter);
                    case DataList.CmpResult.Else:
                    case DataList.CmpResult.None:
                        break;
                }
            }
            return UAiEventState.ExitEvent;
        }
    }
}
