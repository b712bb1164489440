/*
 * Writes the float in parameter 0 to PlayerInput.InputManage.pushDirPitch and ends at once.
 */
using UnityEngine;

public class UAiDirPitch : UnityAIEvent {
	public override UAiEventState FirstUpdate( UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter ) {
		PlayerInput.InputManage.pushDirPitch = (float)parameter[0];
		return UAiEventState.ExitEvent;
	}
}
