/*
 * Makes the AI running this event the scene's player by storing it in sceneNodeManage.scenePlayer.
 */
using SLua;
using UnityEngine;
using LuaInterface;

//主角设置为当前ai
[CallGenerate.SLua.Outside]
public class UAiSetCurrentToPlayer : UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        unityAI.sceneNodeManage.scenePlayer = unityAI;
        return UAiEventState.ExitEvent;
    }
}
