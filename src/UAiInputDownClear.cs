/*
 * Clears pending down inputs on the current InputAi, if one exists, and ends in the same update.
 */
using UnityEngine;
using static GameEnum;

public class UAiInputDownClear : UnityAIEvent {
	public override UAiEventState FirstUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter) {
		if(InputAi.currentInputAI != null) {
			InputAi.currentInputAI.ClearDownInput();
		}
		return UAiEventState.ExitEvent;
	}
}
