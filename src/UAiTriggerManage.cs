/*
 * Removes background triggers in a scope chosen by parameter[0]. 0 clears the main thread and
 * every sub-thread, 1 clears only the calling thread, and 2 clears every thread except the calling
 * one; other values do nothing.
 */
using UnityEngine;

public class UAiTriggerManage : UnityAIEvent {

	public override UAiEventState FirstUpdate(UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter)
	{
		int type = (int)(parameter[0]);

		switch(type)
		{
		case 0:
			unityAI.mainThread.DeleteAllTriggerBackground(unityAI,threadRealTime);
			foreach(AiThreadRealTime thread in unityAI._subThread)
			{
				thread.DeleteAllTriggerBackground(unityAI,threadRealTime);
			}
			break;
		case 1:
			threadRealTime.DeleteAllTriggerBackground(unityAI,threadRealTime);
			break;
		case 2:
			// The Equals checks skip the caller whether it is the main thread or a sub-thread.
			if(!threadRealTime.Equals(unityAI.mainThread))
			{
				unityAI.mainThread.DeleteAllTriggerBackground(unityAI,threadRealTime);
			}
			foreach(AiThreadRealTime thread in unityAI._subThread)
			{
				if(!threadRealTime.Equals(thread))
				{
					thread.DeleteAllTriggerBackground(unityAI,threadRealTime);
				}
			}
			break;
		}

		return UAiEventState.ExitEvent;
	}
}
