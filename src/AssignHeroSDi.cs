/*
 * Instantiates the GameObject held in the first event parameter, then exits the event in the same
 * step.
 */
using UnityEngine;

public class AssignHeroSDi : UnityAIEvent {
	public override UAiEventState FirstUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
	{
		GameObject heroGo = (GameObject)parameter [0];
		// Unity's bool conversion skips a null or destroyed object.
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
