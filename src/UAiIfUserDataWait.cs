/*
 * Holds the event open until a user-data value satisfies a comparison. FirstUpdate stores the
 * hash, the compared value and the operation, then ReUpdate rereads the live value each update.
 * Parameter 1 holds the value and parameter 2 the operation.
 */
using UnityEngine;

public class UAiIfUserDataWait : UnityAIEvent {
	private DataList _parameter;
	private ValueOperation.Operation _op;
	private DataUnit _dataUnitR;
	private int _userDataHashId;
	public override UAiEventState FirstUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter) {
		_userDataHashId = (int)parameter[0];
		_dataUnitR = parameter[1];
		_op = (ValueOperation.Operation)(int)parameter[2];
		return ReUpdate(unityAI, threadRealTime);
	}

	public override UAiEventState ReUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime) {
		DataUnit v1 = unityAI.userData[_userDataHashId];
		switch(DataList.Cmp(v1, _op, _dataUnitR, unityAI)) {
		case DataList.CmpResult.Then:
			return UAiEventState.ExitEvent;
		// Only Else keeps waiting; a None result ends the wait just as Then does.
		case DataList.CmpResult.Else:
			return UAiEventState.ReUpdateEnable;
		case DataList.CmpResult.None:
			return UAiEventState.ExitEvent;
		}

		return UAiEventState.ExitEvent;
	}
}
