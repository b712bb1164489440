/*
 * Sets the running AI's facing from the stored hit data of the AnimatorAI in group parameter 2,
 * and ends at once when either is missing.
 */
using UnityEngine;

public class UAiFaceForHit : UnityAIEvent {

	public override UAiEventState FirstUpdate( UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter ) {
		AnimatorAI animatorAI = (AnimatorAI)groupParameter[2];
		if( animatorAI == null || animatorAI.depositHitData == null ) {
			return UAiEventState.ExitEvent;
		}
		
		GameEnum.HitDirection type = (GameEnum.HitDirection)(int)parameter[0];
		switch( type ) {
			// AttackFace takes the opposite of the attacker's facing, and AttackFaceReverse copies
			// it.
			case GameEnum.HitDirection.AttackFace:
				if( animatorAI.depositHitData._attackerFace == GameEnum.Face.FaceLeft ) {
					unityAI.face = GameEnum.Face.FaceRight;
				} else {
					unityAI.face = GameEnum.Face.FaceLeft;
				}
				break;
			case GameEnum.HitDirection.AttackFaceReverse:
				unityAI.face = animatorAI.depositHitData._attackerFace;
				break;
		}
		return UAiEventState.ExitEvent;
	}
}
