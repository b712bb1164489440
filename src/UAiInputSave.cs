/*
 * Calls InputManage.Save once and finishes in the same update without reading parameters.
 */
using UnityEngine;
using PlayerInput;

public class UAiInputSave : UnityAIEvent {
	public override UAiEventState FirstUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter) {
		InputManage.Save();
		return UAiEventState.ExitEvent;
	}
}
