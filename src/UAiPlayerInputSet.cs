/*
 * Sets InputAi.disable from parameter 0: 0 disables player input, 1 enables it, and any other
 * value leaves it unchanged.
 */
using UnityEngine;

public class UAiPlayerInputSet : UnityAIEvent
{
	public override UAiEventState FirstUpdate(UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter){
		if((int)parameter[0] == 0){
			InputAi.disable = true;
		}
		if((int)parameter[0] == 1){
			InputAi.disable = false;
		}
	    
		return UAiEventState.ExitEvent;
	}
}
