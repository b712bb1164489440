/*
 * Counts kills reported through the AI's lastKillMonitor into _index and plays the effect of each
 * entry whose timesTrigger equals a count reached. FirstUpdate records the current lastTime so
 * earlier kills are ignored. ReUpdate detects a new lastTime each update and never ends the event.
 * The count resets after Data.time passes without a kill.
 */
using System;
using UnityEngine;
using static GameEnum;
using static GameStruct;

public class UAiKillMonitor : UnityAiIndicator {
	[Serializable]
	public enum TriggerType {
		Effect = 0,
		IP = 1,
	}
	
	[Serializable]
	public class Entry {
		public TriggerType triggerType;
		public int timesTrigger;
		public int effectId;
		public IPtype ipType;
		public int groupId;
	}

	[Serializable]
	public class Data : DataUnit.UserObject {
		public float time;
		public bool order;
		public Entry[] entrys;
	}

	private float _lastAttackOtherTime;
	private int _index;
	private UAiKillMonitor.Data _data;
	private CountMonitor _killMonitor;

	public override UAiEventState FirstUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter) {
		_data = (DataUnit.UserObject)parameter[0] as UAiKillMonitor.Data;
		if(_data == null)
			return UAiEventState.ExitEvent;
		// A zero time or an empty entry list ends the event before monitoring starts.
		if(_data.time == 0.0f)
			return UAiEventState.ExitEvent;
		if(_data.entrys.Length == 0)
			return UAiEventState.ExitEvent;

		_lastAttackOtherTime = unityAI.lastKillMonitor.lastTime;

		return ReUpdate(unityAI, threadRealTime);
	}

	public override UAiEventState ReUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime) {

		if(_lastAttackOtherTime != unityAI.lastKillMonitor.lastTime) {
			_lastAttackOtherTime = unityAI.lastKillMonitor.lastTime;

			if(_data.order) {
				//需要一下一下来识别.比如100 的状态在50-90 之间增加,那么需要识别50到90才能确定将会播放100
				for(int inedx = 0; inedx != unityAI.lastKillMonitor.times; ++inedx) {
					++_index;
					for(int enInd = 0; enInd != _data.entrys.Length; ++enInd) {
						if(_data.entrys[enInd].timesTrigger == _index) {
							unityAI.PlayEffect(_data.entrys[enInd].effectId);
						}
					}
				}
			}
			else {
				// Without order the count jumps by all new kills at once, so passed-over triggers
				// are skipped. For example, from 2 with 3 new kills, only 5 is tested, not 3 and
				// 4.
				_index += unityAI.lastKillMonitor.times;
				for(int enInd = 0; enInd != _data.entrys.Length; ++enInd) {
					if(_data.entrys[enInd].timesTrigger == _index) {
						unityAI.PlayEffect(_data.entrys[enInd].effectId);
					}
				}
			}
		}

		// For example, with the last kill at 10 and a time of 2, the count resets once
		// sceneNodeTime passes 12.
		if(_index != 0 && _lastAttackOtherTime + _data.time < unityAI.sceneNodeTime) {
			_index = 0;
		}

		return UAiEventState.ReUpdateEnable;
	}
}
