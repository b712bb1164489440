/*
 * Stores the chapter resource from parameter[0] in FightLoadCtrl, then loads the scene named
 * trialRoom.
 */
using UnityEngine;

public class UAiTrialRoom : UnityAIEvent {

	public override UAiEventState FirstUpdate(UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter)
	{
		FightLoadCtrl.s_chapterRes = (GameObject)parameter[0];

		Application.LoadLevel("trialRoom");

		return UAiEventState.ExitEvent;
	}
}
