/*
 * Registers this AI's InputControlLink with InputControlService, adding the component when it is
 * absent. The input code and level come from parameters 0 and 1.
 */
using UnityEngine;
using static GameEnum;

public class UAiInputInstall : UnityAIEvent {
	public override UAiEventState FirstUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter) {
		InputControlService.InputCode input = (InputControlService.InputCode)(int)parameter[0];
		InputControlService.Level level = (InputControlService.Level)(int)parameter[1];

		InputControlLink link = unityAI.GetComponent<InputControlLink>();
		if(link == null) {
			link = unityAI.gameObject.AddComponent<InputControlLink>();
		}
		InputControlService.PushLink(level, input, link);

		return UAiEventState.ExitEvent;
	}
}
