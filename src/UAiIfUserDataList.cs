/*
 * Checks one user-data value against a list of entries in order and passes the first matching
 * entry's IP type and group id to IpCtrl. Without blonkWait the check runs once. With it, ReUpdate
 * repeats the check each update while IndicatorRun reports ExitEvent, and ends once it reports
 * anything else. FirstUpdate must run first because it stores the data, channel and group
 * parameter that ReUpdate reuses.
 */
using UnityEngine;
using System;
using static GameEnum;

public class UAiIfUserDataList : UnityAiIndicator {
	[Serializable]
	public class Entry : DataUnit.UserObject {
		public ValueOperation.Operation op;
		public DataUnit var;
		public IPtype ipType;
		public int gid;
	}

	[Serializable]
	public class Data : DataUnit.UserObject {
		public bool blonkWait;
		public int userDataHashId;
		public UAiIfUserDataList.Entry[] entrys;
	}
	
	private UAiIfUserDataList.Data _data;
	private int _channle;
	private DataList _groupParameter;
	public override UAiEventState FirstUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter) {
		_data = (DataUnit.UserObject)parameter[0] as UAiIfUserDataList.Data;
		// An empty entry list ends the event before any state is stored.
		if(_data.entrys.Length == 0)
			return UAiEventState.ExitEvent;
		// Index -3 is read as the channel that IpCtrl receives.
		_channle = (int)parameter[-3];
		if(_data.blonkWait == false)
			return IndicatorRun(unityAI, _data, threadRealTime, _channle, groupParameter);

		_groupParameter = groupParameter;
		return ReUpdate(unityAI, threadRealTime);
	}

	public override UAiEventState ReUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime) {
		// The result is inverted here. ExitEvent from IndicatorRun means no entry matched, or
		// IpCtrl itself returned it, and the event keeps waiting; any other state ends the wait.
		if(IndicatorRun(unityAI, _data, threadRealTime, _channle, _groupParameter) != UAiEventState.ExitEvent)
			return UAiEventState.ExitEvent;

		return UAiEventState.ReUpdateEnable;
	}

	public UAiEventState IndicatorRun(UnityAI unityAI, UAiIfUserDataList.Data data, AiThreadRealTime threadRealTime, int channle, DataList groupParameter) {

		DataUnit v1 = unityAI.userData[(int)data.userDataHashId];
		// Entries are tested in array order and only the first Then result acts; Else and None
		// move on to the next entry.
		for(int index = 0; index != data.entrys.Length; ++index) {
			switch(DataList.Cmp(v1, data.entrys[index].op, data.entrys[index].var, unityAI)) {
			case DataList.CmpResult.Then:
				return IpCtrl(unityAI, threadRealTime, 
				              data.entrys[index].ipType, data.entrys[index].gid
				              , channle, groupParameter);
			case DataList.CmpResult.Else:
				break;
			case DataList.CmpResult.None:
				break;
			}
		}
		
		return UAiEventState.ExitEvent;
	}
}
