/*
 * Pauses the AI's scene node when parameter 0 is 0 and resumes it when it is 1. Any other value
 * changes nothing.
 */
using UnityEngine;

public class UAiPause : UnityAIEvent
{
	
	public override UAiEventState FirstUpdate(UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter){
		int state = (int)parameter[0];
		switch(state)
		{
		case 0:
			unityAI.sceneNodePause = true;
			
			break;
		case 1:
			unityAI.sceneNodePause = false;	
			break;
		}
		return UAiEventState.ExitEvent;
	}
}
