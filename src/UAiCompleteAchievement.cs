/*
 * Ends the event immediately on its first update and changes nothing in the game.
 */
using UnityEngine;

public class UAiCompleteAchievement : UnityAIEvent {
	public override UAiEventState FirstUpdate( UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter ) {
		return UAiEventState.ExitEvent;
	}
}
