/*
 * Makes the AI running this event the scene camera target by storing it in
 * sceneNodeManage.sceneCamera.
 */
using SLua;
using UnityEngine;
using LuaInterface;

//相机设置为当前ai
[CallGenerate.SLua.Outside]
public class UAiSetCurrentToCamera : UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        unityAI.sceneNodeManage.sceneCamera = unityAI;
        return UAiEventState.ExitEvent;
    }
}
