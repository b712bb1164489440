/*
 * Finishes a background scene load started by UAiPrefabSceneLoad. It waits until progress reaches
 * 0.9, then resets the game push flag, the input service and player input before allowing the
 * scene to activate. With no pending load, FirstUpdate ends at once.
 */
using UnityEngine;

public class UAiPrefabSceneOpen : UnityAIEvent
{
	
	public override UAiEventState FirstUpdate(UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter){
		if(UAiPrefabSceneLoad.s_async == null)
        {
            return UAiEventState.ExitEvent;
        }
        return ReUpdate(unityAI, threadRealTime);
	}
	
	public override UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime)
    {
        if (UAiPrefabSceneLoad.s_async != null)
        {
            if (UAiPrefabSceneLoad.s_async.progress < 0.9f)
            {
                return UAiEventState.FrameRender;
            }
            SceneManage.s_gamePush = false;
            InputControlService.Reset();
            InputAi.disable = false;
            UAiPrefabSceneLoad.s_async.allowSceneActivation = true;
            // Clearing s_async lets the next UAiPrefabSceneLoad start a new load.
            UAiPrefabSceneLoad.s_async = null;
        }
        return UAiEventState.FrameRender ;
	}
}
