/*
 * Stores the GameObject from parameter 0 in a static field of FightLoadCtrl, then loads the
 * Fightload scene and exits.
 */
using UnityEngine;


// 加载Fight战场

public class LoadFightScene : UnityAIEvent {
	public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
	{
		FightLoadCtrl.s_chapterRes = (GameObject) parameter[0];
		Application.LoadLevel("Fightload");
		return UAiEventState.ExitEvent;
	}
}
