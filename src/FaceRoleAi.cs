/*
 * Sets the AI's facing from the first parameter: 0 faces right, 1 faces left, 2 flips the current
 * facing, and any other value leaves it unchanged.
 */
using UnityEngine;

public class FaceRoleAi : UnityAIEvent {
	public override UAiEventState FirstUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
	{
		switch ((int)parameter[0])
		{
			case 0:
				unityAI.face = GameEnum.Face.FaceRight;
				break;
			case 1:
				unityAI.face = GameEnum.Face.FaceLeft;
				break;
			case 2:
				if (unityAI.face == GameEnum.Face.FaceLeft){
					unityAI.face = GameEnum.Face.FaceRight;
				}
				else{
					unityAI.face = GameEnum.Face.FaceLeft;
				}
				break;
			default:
				break;
		}

		return UAiEventState.ExitEvent;
	}
}
