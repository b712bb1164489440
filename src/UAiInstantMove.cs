/*
 * Moves the AI to the position of the GameObject in parameter[1], if one is given, then sets its
 * facing by the mode in parameter[0].
 */
using UnityEngine;
using static GameEnum;

public class UAiInstantMove : UnityAIEvent {
	public override UAiEventState FirstUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter) {
		int local = (int)parameter[0];
		GameObject moveTo = (GameObject)parameter[1];
		if(moveTo != null) {
			unityAI.transform.position = moveTo.transform.position;
		}

		switch(local) {
		case 0: break;
		// Mode 1 faces left when the AI is at or right of the player's x. For example, AI x 5 and
		// player x 3 gives FaceLeft, and mode 2 gives FaceRight for the same positions. Without a
		// scene player, both modes leave the facing unchanged.
		case 1:
			if(unityAI.sceneNodeManage.scenePlayer != null) {
				if(unityAI.transform.position.x >= unityAI.sceneNodeManage.scenePlayer.transform.position.x) {
					unityAI.face = Face.FaceLeft;
				}
				else {
					unityAI.face = Face.FaceRight;
				}
			}
			break;
		case 2:
			if(unityAI.sceneNodeManage.scenePlayer != null) {
				if(unityAI.transform.position.x < unityAI.sceneNodeManage.scenePlayer.transform.position.x) {
					unityAI.face = Face.FaceLeft;
				}
				else {
					unityAI.face = Face.FaceRight;
				}
			}
			break;
		case 3: unityAI.face = Face.FaceRight; break;
		case 4: unityAI.face = Face.FaceLeft; break;
		}

		return UAiEventState.ExitEvent;
	}
}
