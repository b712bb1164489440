/*
 * An event that does nothing and ends immediately with ExitEvent.
 */
using SLua;
using UnityEngine;
using LuaInterface;

[CallGenerate.SLua.Outside]
public class UAiSetAcetes : UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        return UAiEventState.ExitEvent;
    }
}
