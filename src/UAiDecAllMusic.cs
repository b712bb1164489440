/*
 * Passes the float in parameter 0 to AudioManager.DecClearMusic, then ends the event.
 */
using UnityEngine;

public class UAiDecAllMusic : UnityAIEvent {
	public override UAiEventState FirstUpdate( UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter ) {
		AudioManager.DecClearMusic( (float)parameter[0] );
		return UAiEventState.ExitEvent;
	}
}
