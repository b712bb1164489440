/*
 * Stores the scene player's GameObject in this AI's userData slot numbered by parameter 0, so
 * later events can read it.
 */
using UnityEngine;

//---------------------------------------------------
// 获取玩家对象
//---------------------------------------------------
public class UAiGetPlayerObject:UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        unityAI.userData[(int)parameter[0]] = unityAI.sceneNodeManage.scenePlayer.gameObject;
        return UAiEventState.ExitEvent;
    }
}
