/*
 * Compares the user-data value under parameter[0] with parameter[2], using the operation in
 * parameter[1]. On Then it applies the inherited DataListValueOp to the AI's own user data, with
 * parameters 3, 4 and 5 as its arguments.
 */
using UnityEngine;

public class UAiIfUserDataSetValue : UAiUserData {
	public override UAiEventState FirstUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter) {
		int userDataHash = (int)parameter[0];
		DataUnit v1 = unityAI.userData[userDataHash];
		ValueOperation.Operation op = (ValueOperation.Operation)(int)parameter[1];
		DataUnit v2 = parameter[2];
		switch(DataList.Cmp(v1, op, v2, unityAI)) {
		case DataList.CmpResult.Then:
			return Then(unityAI, threadRealTime, parameter, groupParameter);
		case DataList.CmpResult.Else:
		// Else and None change nothing and end the event in the same update.
		case DataList.CmpResult.None:
			break;
		}

		return UAiEventState.ExitEvent;
	}

	public UAiEventState Then(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter) {
		DataListValueOp(unityAI.userData, parameter, 3, 4, 5, unityAI);
		return UAiEventState.ExitEvent;
	}

	public UAiEventState Else(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter) {
		return UAiEventState.ExitEvent;
	}
}
