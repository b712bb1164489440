/*
 * Creates a copy of the GameObject passed as the first event parameter and exits the event
 * straight away.
 */
using UnityEngine;

public class AssignMonsterSDi : UnityAIEvent {
	public override UAiEventState FirstUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
	{
		GameObject heroGo = (GameObject)parameter [0];
		// A missing or destroyed object fails this test, and nothing is spawned.
		if (heroGo) {
			GameObject.Instantiate(heroGo);
		}
		
		return UAiEventState.ExitEvent;
	}
	
	public override UAiEventState ReUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime)
	{
		return UAiEventState.Update;
	}
}
