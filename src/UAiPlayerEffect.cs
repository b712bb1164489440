/*
 * Plays the effect whose id is in parameter 0 on the calling AI and ends at once.
 */
using UnityEngine;

public class UAiPlayerEffect : UnityAIEvent
{
	public override UAiEventState FirstUpdate(UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter){
		unityAI.PlayEffect((int)parameter[0]);
        return UAiEventState.ExitEvent;
	}
}
