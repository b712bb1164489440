/*
 * Requests trigger mutex parameter[0] for the calling thread and leaves the group if the AI
 * refuses it; parameter[1] equal to 0 sets mainThreadIsOther.
 */
using UnityEngine;

public class UAiTriggerMutex : UnityAIEvent {
	
	public override UAiEventState FirstUpdate(UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter)
	{
		bool mainThreadIsOther = false;
		if((int)parameter[1]==0)
		{
			mainThreadIsOther = true;
		}
		if(!unityAI.TriggerMutex((int)(parameter[0]),threadRealTime.threadID,mainThreadIsOther ))
		{
			return UAiEventState.ExitGroup;
		}
		return UAiEventState.ExitEvent;
	}
}
