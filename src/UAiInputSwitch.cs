/*
 * Sets the global InputAi.disable flag. A parameter 0 of zero disables input, and any other value
 * enables it.
 */
using UnityEngine;

public class UAiInputSwitch : UnityAIEvent {
	public override UAiEventState FirstUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter) {
		bool b = (int)parameter[0] == 0;
		InputAi.disable = b;
		return UAiEventState.ExitEvent;
	}
}
