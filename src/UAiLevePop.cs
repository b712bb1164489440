/*
 * Restores the global ColliderTouch.s_touchLeve from the user-data slot that UAiLevePush fills
 * under key touchLeveDataUnit.
 */
using UnityEngine;
using CharacterStoryGame;

public class UAiLevePop : UnityAIEvent {
	public override UAiEventState FirstUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter) {

		ColliderTouch.s_touchLeve = (ColliderTouch.TouchLeve)(int)unityAI.userData[UAiLevePush.touchLeveDataUnit];

		return UAiEventState.ExitEvent;
	}
}
