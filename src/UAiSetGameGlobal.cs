/*
 * Applies a value operation to the shared GameGlobal.Data list, passing parameter slots 0, 1 and 2
 * to DataListValueOp.
 */
using SLua;
using UnityEngine;
using LuaInterface;

//数据赋值
[CallGenerate.SLua.Outside]
public class UAiSetGameGlobal : UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        DataListValueOp(GameGlobal.Data, parameter, 0, 1, 2, unityAI);
        return UAiEventState.ExitEvent;
    }
}
