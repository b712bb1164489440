/*
 * Runs IpCtrl only when the AI's facing, as an int, equals the first parameter; the event exits
 * either way.
 */
using UnityEngine;

public class FaceTrigger : UnityAiIndicator {

	public override UAiEventState FirstUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
	{
		if ((int)unityAI.face == (int)parameter [0]) {
			IpCtrl (unityAI, threadRealTime, parameter, groupParameter);
		}
		return UAiEventState.ExitEvent;
	}
}
