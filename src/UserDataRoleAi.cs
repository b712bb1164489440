/*
 * Applies DataListValueOp to the AI's user data with the event parameters and positions 0, 1 and
 * 2, then exits.
 */
using UnityEngine;

public class UserDataRoleAi : UnityAIEvent {

	public override UAiEventState FirstUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
	{
        DataListValueOp(unityAI.userData, parameter, 0, 1, 2,unityAI);
		return UAiEventState.ExitEvent;
	}
}
