/*
 * Marks the current fight as finished on the scene controller and ends the event immediately.
 */
using UnityEngine;

public class UAiCurrFightExit : UnityAIEvent {
	public override UAiEventState FirstUpdate( UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter ) {

		unityAI.sceneNodeManage.mapNodeSceneCtrl.finishFight = true;
		return UAiEventState.ExitEvent;
	}
}
