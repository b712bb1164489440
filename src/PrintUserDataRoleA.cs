/*
 * Does no work: FirstUpdate only exits the event immediately.
 */
using UnityEngine;

public class PrintUserDataRoleA : UnityAIEvent {
	public override UAiEventState FirstUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
	{
		return UAiEventState.ExitEvent;
	}
}
