/*
 * Compares this AI's baseData slot given by parameter 0 with the value in parameter 2, using the
 * operator in parameter 1. On a Then result, it applies DataListValueOp to userData with
 * parameters 3, 4 and 5.
 */
using UnityEngine;

//---------------------------------------------------
// 基本数据判断
//---------------------------------------------------
public class UAiIfBaseDataSetUserData : UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        int index = (int)parameter[0];
        DataUnit data1 = unityAI.baseData[index];
        ValueOperation.Operation op = (ValueOperation.Operation)(int)parameter[1];
        DataUnit data2 = parameter[2];
        // Else and None both end the event without touching userData.
        DataList.CmpResult cmpRet = DataList.Cmp(data1, op, data2, unityAI);
        switch (cmpRet)
        {
            case DataList.CmpResult.Then:
                return Then(unityAI, threadRealTime, parameter, groupParameter);
            case DataList.CmpResult.Else:
            case DataList.CmpResult.None:
                break;
        }
        return UAiEventState.ExitEvent;
    }

    /// <summary>
    /// The value operation reads its slot, operator and operand from parameters 3, 4 and 5.
    /// </summary>
    public UAiEventState Then(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        DataListValueOp(unityAI.userData, parameter, 3, 4, 5, unityAI);
        return UAiEventState.ExitEvent;
    }

    /// <summary>
    /// Ends without changes; FirstUpdate here does not call it.
    /// </summary>
    public UAiEventState Else(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        return UAiEventState.ExitEvent;
    }
}
