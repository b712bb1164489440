/*
 * Sends the input code in parameter[0] to the current input AI, after first clearing that AI's
 * cached input.
 */
using UnityEngine;

public class UAiTriggerInput : UnityAIEvent {

	public override UAiEventState FirstUpdate(UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter)
	{
		InputControlService.InputCode code = (InputControlService.InputCode)(int)(parameter[0]);
		InputAi.currentInputAI.ClearInputCache();
		InputAi.currentInputAI.SendInput(code);
		return UAiEventState.ExitEvent;
	}
}
