/*
 * Asks the application to quit; Unity ignores Application.Quit inside the Editor.
 */
using UnityEngine;

public class UAiExitGame : UnityAIEvent {
	public override UAiEventState FirstUpdate( UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter ) {
		Application.Quit();
		return UAiEventState.ExitEvent;
	}
}
