/*
 * Fires the BloodBottle trigger, with a fixed string argument, on the scene's current player if
 * there is one, and ends in the same frame. ReUpdate also ends at once.
 */
using UnityEngine;
using InControl;

public class UAiPlayerTriggerEvent : UnityAIEvent
{
	
	public override UAiEventState FirstUpdate(UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter){
		if(unityAI.sceneNodeManage.scenePlayer){
			unityAI.sceneNodeManage.scenePlayer.Trigger(GameEnum.TriggerSource.Event,ThreadDefine.Trigger.BloodBottle,"补血");
		}
		return UAiEventState.ExitEvent;
	}
	
	public override UAiEventState ReUpdate(UnityAI unityAI,AiThreadRealTime threadRealTime)
    {
		return UAiEventState.ExitEvent;
	}
	
}
