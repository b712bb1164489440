/*
 * Both the first and the repeated update end the event immediately, so it has no effect.
 */
using UnityEngine;

public class UAiFightCheckpoint : UnityAIEvent {

	public override UAiEventState FirstUpdate( UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter ) {

		return UAiEventState.ExitEvent;
	}
	
	public override UAiEventState ReUpdate( UnityAI unityAI,AiThreadRealTime threadRealTime ) {

		return UAiEventState.ExitEvent;
	}
}
