/*
 * Evaluates no condition; the event exits at once without running any branch.
 */
using UnityEngine;

public class IfAnimStateRoleAi : UnityAiIndicator {

	public override UAiEventState FirstUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
	{
		return UAiEventState.ExitEvent;
	}
}
