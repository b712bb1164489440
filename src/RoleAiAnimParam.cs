/*
 * Sets one Animator parameter. Index 0 is its hash, index 1 is the AnimatorControllerParameterType
 * as an int, and index 2 is the value, cast to bool, int or float to match. Other types, such as
 * Trigger, are ignored.
 */
using UnityEngine;

public class RoleAiAnimParam : UnityAIEvent {
	public override UAiEventState FirstUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
	{
		switch ((AnimatorControllerParameterType)(int)parameter [1]) {
		case AnimatorControllerParameterType.Bool:
			unityAI.GetComponent<Animator>().SetBool((int)parameter[0], (bool)parameter[2]);
			break;
		case AnimatorControllerParameterType.Int:
			unityAI.GetComponent<Animator>().SetInteger((int)parameter[0], (int)parameter[2]);
			break;
		case AnimatorControllerParameterType.Float:
			unityAI.GetComponent<Animator>().SetFloat((int)parameter[0], (float)parameter[2]);
			break;
		default:
			break;
		}
		return UAiEventState.ExitEvent;
	}
}
