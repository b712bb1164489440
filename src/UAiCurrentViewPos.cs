/*
 * Stores parameter 0 in a static field shared by every instance, so the latest write wins.
 */
using UnityEngine;

public class UAiCurrentViewPos : UnityAIEvent {

	public static int s_currentViewPos;

	public override UAiEventState FirstUpdate( UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter ) {
		s_currentViewPos = (int)parameter[0];
		return UAiEventState.ExitEvent;
	}
}
