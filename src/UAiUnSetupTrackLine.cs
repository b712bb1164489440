/*
 * Clears every AITrackLine whose sid equals the Animator hash of the action name in parameter[0].
 * The lines are taken from the object in parameter[1], or from this AI's own object when that
 * parameter is null.
 */
using UnityEngine;

public class UAiUnSetupTrackLine : UnityAIEvent {
	
	public override UAiEventState FirstUpdate(UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter)
	{
		string actionName 		= (string)parameter[0];
		GameObject gameObj 		= (GameObject)parameter[1];
		if(gameObj==null)
		{
			gameObj = unityAI.gameObject;
		}
		UAiSetupTrackLine.AITrackLine[] trackLines =  gameObj.GetComponents<UAiSetupTrackLine.AITrackLine>();
		int sid = Animator.StringToHash(actionName);
		for(int i=trackLines.Length-1;i>-1;--i)
		{
			if(trackLines[i]!=null && trackLines[i].sid==sid)
			{
				trackLines[i].ClearLine();
			}
		}
		return UAiEventState.ExitEvent;
	}
}
