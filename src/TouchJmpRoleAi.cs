using UnityEngine;

/// <summary>
/// Carries no behaviour: both update methods return ExitEvent, so the event ends on whichever step
/// is reached.
/// </summary>
public class TouchJmpRoleAi : UnityAIEvent {
	public override UAiEventState FirstUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
	{
		return UAiEventState.ExitEvent;
	}
	
	public override UAiEventState ReUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime)
	{
		return UAiEventState.ExitEvent;
	}
}
