/*
 * Passes parameter 0, cast to UnityAI.DisableInput, to the running AI's SetDisableInputEnum, then
 * ends the event.
 */
using UnityEngine;

public class UAiDisableSelfInput : UnityAIEvent {
	public override UAiEventState FirstUpdate( UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter ) {
		unityAI.SetDisableInputEnum((UnityAI.DisableInput)(int)parameter[0]);
		return UAiEventState.ExitEvent;
	}
}
