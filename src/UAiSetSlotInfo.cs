/*
 * Writes the int in parameter 0 into the nameLid field of the current save slot item.
 */
using SLua;
using UnityEngine;
using LuaInterface;

//数据赋值
[CallGenerate.SLua.Outside]
public class UAiSetSlotInfo : UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        GameDataSave.currSlotInfoItem().nameLid = (int)parameter[0];
        return UAiEventState.ExitEvent;
    }
}
