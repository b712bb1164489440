/*
 * Destroys the GameObject that owns the running AI and exits the event in that same step.
 */
using UnityEngine;

/// <summary>
/// Destroy role ai.
/// </summary>
public class DestroyRoleAi : UnityAIEvent {

	public override UAiEventState FirstUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
	{
		GameObject.Destroy (unityAI.gameObject);
		return UAiEventState.ExitEvent;
	}
}
