/*
 * Can turn the AI (1 faces right, 2 faces left, 0 keeps its facing) and moves it once by parameter
 * 0. Translate works along the transform's local axes by default.
 */
using UnityEngine;

public class UAiMove : UnityAIEvent
{
	public override UAiEventState FirstUpdate(UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter){
        switch ((int)parameter[1])
        {
            case 0: break;
            case 1: unityAI.face = GameEnum.Face.FaceRight; break;
            case 2: unityAI.face = GameEnum.Face.FaceLeft; break;
        }
		Vector3 vec = (Vector3)parameter[0];
		unityAI.transform.Translate(vec);
		return UAiEventState.ExitEvent;
	}
}
