/*
 * Applies the value operation in parameters 0 to 2 to this AI's own userData.
 */
using UnityEngine;

public class UAiUserData : UnityAIEvent {


	public override UAiEventState FirstUpdate(UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter)
	{
		DataListValueOp(unityAI.userData,parameter,0,1,2,unityAI);
		return UAiEventState.ExitEvent;
	}
}
