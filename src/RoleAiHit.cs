/*
 * Performs nothing: FirstUpdate and ReUpdate both return ExitEvent, so the event ends on whichever
 * step runs.
 */
using UnityEngine;

public class RoleAiHit : UnityAIEvent {
	public override UAiEventState FirstUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
	{

		return UAiEventState.ExitEvent;
	}

	public override UAiEventState ReUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime)
	{
		return UAiEventState.ExitEvent;
	}
}
