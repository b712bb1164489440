/*
 * Applies the userData value operation in parameters 0 to 2 to the UnityAI on the object in
 * parameter[3]; a missing object or UnityAI is skipped.
 */
using UnityEngine;

public class UAiUdObject : UnityAIEvent {

	public override UAiEventState FirstUpdate(UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter)
	{
		GameObject gameObj = (GameObject)parameter[3];
		if(gameObj)
		{
			UnityAI targetUnityAI = gameObj.GetComponent<UnityAI>();
			
			if(targetUnityAI)
			{
				DataListValueOp(targetUnityAI.userData,parameter,0,1,2,targetUnityAI);
			}
		}
		return UAiEventState.ExitEvent;
	}
}
