/*
 * Returns ExitEvent immediately; neither parameters nor AI state are touched.
 */
using UnityEngine;
using static GameEnum;

public class UAiInputPromptLid : UnityAIEvent {
	public override UAiEventState FirstUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter) {
		return UAiEventState.ExitEvent;
	}
}
