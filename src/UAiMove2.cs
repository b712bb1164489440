/*
 * Makes the same one-step move as UAiMove, except that a RoleGenius on the AI scales the offset by
 * one plus its _增加移动速度 value.
 */
using UnityEngine;

public class UAiMove2 : UnityAIEvent
{
	public override UAiEventState FirstUpdate(UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter){
        switch ((int)parameter[1])
        {
            case 0: break;
            case 1: unityAI.face = GameEnum.Face.FaceRight; break;
            case 2: unityAI.face = GameEnum.Face.FaceLeft; break;
        }
		Vector3 vec = (Vector3)parameter[0];
		RoleGenius role = unityAI.GetComponent<RoleGenius>();
		if(role!=null)
		{
			// With a value of 0.5, an offset of (2,0,0) becomes (3,0,0).
			vec *=(1+role._增加移动速度);
			unityAI.transform.Translate(vec);
		}
		else
		{
			unityAI.transform.Translate(vec);
		}
		
		
		return UAiEventState.ExitEvent;
	}
}
