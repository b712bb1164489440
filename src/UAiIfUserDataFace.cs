/*
 * Compares the user-data value under parameter[0] with parameter[2], using the operation in
 * parameter[1]. On a Then result it sets the AI's facing from parameter[3], and it ends in the
 * same update.
 */
using UnityEngine;

public class UAiIfUserDataFace : UnityAIEvent {
	public override UAiEventState FirstUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter) {
		int userDataHash = (int)parameter[0];
		DataUnit v1 = unityAI.userData[userDataHash];
		ValueOperation.Operation op = (ValueOperation.Operation)(int)parameter[1];
		DataUnit v2 = parameter[2];
		int faceIndex = (int)parameter[3];
		switch(DataList.Cmp(v1, op, v2, unityAI)) {
		case DataList.CmpResult.Then:
			// Index 0 faces right and 1 faces left; any other index leaves the facing as it was.
			if(faceIndex == 0)
				unityAI.face = GameEnum.Face.FaceRight;
			if(faceIndex == 1)
				unityAI.face = GameEnum.Face.FaceLeft;
			break;
		case DataList.CmpResult.Else:
			break;
		case DataList.CmpResult.None:
			break;
		}

		return UAiEventState.ExitEvent;
	}
}
