/*
 * Picks one indicator entry, an IP type and a group ID, from a table and runs it through IpCtrl.
 * An entry with a nonzero cd goes on cooldown against sceneNodeTime once picked, and an entry with
 * cd 0 is always eligible. Selection is either a uniform random pick among eligible entries or,
 * with _applyOrder, the first eligible entry in array order.
 */
using UnityEngine;

[System.Serializable]
public class UAiRandomTableData : DataUnit.UserObject
{
    [System.Serializable]
    public struct Entry
    {
        public UnityAiIndicator.IPtype ipT;
        public int gID;
        public float cd;
    }

    public struct RealtmeRun
    {
        public float _passtime;
    }

    public enum RealtmeRunType
    {
        None,
        CD,
        Once,
    }

    public bool _applyOrder;
    /// <summary>
    /// When nothing is eligible, every cooldown is cleared so all entries are eligible on the next
    /// call.
    /// </summary>
    public bool _noMatchRestCd;
    /// <summary>
    /// 运行时cd
    /// </summary>
    public RealtmeRun[] _realtmeRun;

    public Entry[] _tableEntrys;

    /// <summary>
    /// Scratch list of eligible indices, reused on every random pick and sized like _tableEntrys.
    /// </summary>
    public int[] _tempEntryIndex;

    public UAiRandomTableData()
    {
        _tableEntrys = new Entry[0];
    }

    /// <summary>
    /// Sizes the cooldown and scratch arrays to the current entry count with every cooldown
    /// expired. GetExecuteEntry calls it only while the scratch array is still null.
    /// </summary>
    public void BuildCache()
    {
        _realtmeRun = new RealtmeRun[_tableEntrys.Length];
        _tempEntryIndex = new int[_tableEntrys.Length];

        for (int i = 0; i != _tableEntrys.Length; i++ )
        {
            _realtmeRun[i]._passtime = 0;
        }
    }

    public Entry GetExecuteEntry(UnityAI sceneNodeAi)
    {
        if (_tempEntryIndex == null)
        {
            BuildCache();
        }

        float curTime = sceneNodeAi.sceneNodeTime;
        if (_applyOrder == false)
        {
            int tmpCount = 0;
            for (int i = 0; i != _tableEntrys.Length; i++)
            {
                if (_tableEntrys[i].cd == 0)
                {
                    _tempEntryIndex[tmpCount++] = i;
                    continue ;
                }
                if (_realtmeRun[i]._passtime <= curTime)
                {
                    _tempEntryIndex[tmpCount++] = i;
                    continue;
                }
            }

            if (tmpCount > 0)
            {
                int randomIndex = _tempEntryIndex[Random.Range(0, tmpCount)];
                if (_tableEntrys[randomIndex].cd != 0)
                {
                    // Picked at time 10 with cd 2, the entry becomes eligible again once
                    // sceneNodeTime reaches 12.
                    _realtmeRun[randomIndex]._passtime = curTime + _tableEntrys[randomIndex].cd;
                }
                return _tableEntrys[randomIndex];
            }
        }
        else
        {
            for (int i = 0; i != _tableEntrys.Length; i++)
            {
                // A cd 0 entry always returns here, so entries listed after it are never chosen in
                // ordered mode.
                if (_tableEntrys[i].cd == 0)
                {
                    return _tableEntrys[i];
                }
                if (_realtmeRun[i]._passtime <= curTime)
                {
                    _realtmeRun[i]._passtime = curTime + _tableEntrys[i].cd;
                    return _tableEntrys[i];
                }
            }
        }

        if (_noMatchRestCd == true)
        {
            for (int i = 0; i != _realtmeRun.Length; i++)
            {
                _realtmeRun[i]._passtime = 0;
            }
        }

        // With no eligible entry, or an empty table, a default Entry with gID 0 and cd 0 is
        // returned.
        return new Entry();
    }
}

public class UAiRandomTable : UnityAiIndicator
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        // A missing or wrong-typed parameter exits.
        UAiRandomTableData data = (DataUnit.UserObject)parameter[0] as UAiRandomTableData;

        if (data == null)
        {
            return UAiEventState.ExitEvent;
        }

        UAiRandomTableData.Entry entry = data.GetExecuteEntry(unityAI);
        UAiEventState ret = IpCtrl(unityAI, threadRealTime, entry.ipT, entry.gID , 0 , groupParameter);

        // Clears the NotCheckDistory flag from whatever IpCtrl returns and keeps its other flags.
        return ret & ~UAiEventState.NotCheckDistory;
    }

}
