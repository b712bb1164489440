/*
 * Does nothing beyond ending the event on its first update.
 */
using UnityEngine;

public class UAiInputPromptToUserData : UnityAIEvent {
	public override UAiEventState FirstUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter) {
		return UAiEventState.ExitEvent;
	}
}
