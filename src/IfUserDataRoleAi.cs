/*
 * Compares one slot of the AI's user data against a value and runs the then or else branch by the
 * result.
 */
using UnityEngine;

public class IfUserDataRoleAi : UnityAiIndicatorElse {
	public override UAiEventState FirstUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
	{
        // Index 0 picks the slot, index 1 the operator and index 2 the right-hand value.
        int userDataIndex = parameter[0];
        DataUnit leftValue = unityAI.userData[userDataIndex];
        ValueOperation.Operation cmpOp = (ValueOperation.Operation)(int)parameter[1];
        DataUnit rightValue = parameter[2];
        switch (DataList.Cmp(leftValue, cmpOp, rightValue, unityAI))
        {
            case DataList.CmpResult.Then:
                return IpCtrlThen(unityAI, threadRealTime, parameter, groupParameter);
            case DataList.CmpResult.Else:
                return IpCtrlElse(unityAI, threadRealTime, parameter, groupParameter);
            // A None result runs no branch, and the event simply exits.
            case DataList.CmpResult.None:
                break;
        }
		return UAiEventState.ExitEvent;
	}
}
