/*
 * Removes this AI's InputControlLink from InputControlService if the component exists. The
 * component itself stays on the object.
 */
using UnityEngine;
using static GameEnum;

public class UAiInputUninstall : UnityAIEvent {
	public override UAiEventState FirstUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter) {

		InputControlLink link = unityAI.GetComponent<InputControlLink>();
		if(link != null) {
			InputControlService.RemoveLink(link);
		}

		return UAiEventState.ExitEvent;
	}
}
