/*
 * Saves the current ColliderTouch.s_touchLeve as an int into the AI's user data under
 * touchLeveDataUnit, where UAiLevePop reads it back.
 */
using UnityEngine;
using CharacterStoryGame;

public class UAiLevePush : UnityAIEvent {
	public const int touchLeveDataUnit = 30000;
	public static ColliderTouch.TouchLeve s_touchLeve;

	public override UAiEventState FirstUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter) {

		unityAI.userData[touchLeveDataUnit] = (DataUnit)(int)ColliderTouch.s_touchLeve;

		return UAiEventState.ExitEvent;
	}
}
