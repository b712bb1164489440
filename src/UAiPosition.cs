/*
 * Places the AI at the world position in parameter 0 in one step and ends the event at once.
 */
using UnityEngine;

public class UAiPosition : UnityAIEvent
{
	
	public override UAiEventState FirstUpdate(UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter){
        unityAI.transform.position = (Vector3)parameter[0];
		return UAiEventState.ExitEvent;
	}
}
