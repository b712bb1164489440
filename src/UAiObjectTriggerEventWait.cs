/*
 * Works like the plain trigger event, but when another object's AI is the target it keeps the
 * event running until that trigger finishes. TriggerWait returns a RealTimeGroupExecute, and
 * ReUpdate ends the event once that handle is null or its _delete flag is set.
 */
using UnityEngine;

public class UAiObjectTriggerEventWait : UnityAIEvent
{
	UnityAI _otherUnityAI;
	RealTimeGroupExecute _executeWait;
	public override UAiEventState FirstUpdate(UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter){
        GameObject obj = (GameObject)parameter[2];
        if (obj != null) {
            _otherUnityAI = obj.GetComponent<UnityAI>();
            // When parameter 3 is true, the wait targets the UnityAI linked through unityAiAcetes.
            if (((bool)parameter[3]) && (bool)(_otherUnityAI)) {
                _otherUnityAI = _otherUnityAI.unityAiAcetes.unityAI;
            }
            if (_otherUnityAI != null && _otherUnityAI.enabled)
            {
                _executeWait=_otherUnityAI.TriggerWait(GameEnum.TriggerSource.Event, (ThreadDefine.Trigger)(int)parameter[0], (int)parameter[1], null);
            }
        } else {

            // Triggering the calling AI uses the plain Trigger, so no handle is stored here for
            // ReUpdate to wait on.
            unityAI.Trigger(GameEnum.TriggerSource.Event, (ThreadDefine.Trigger)(int)parameter[0], (int)parameter[1], null);
        }
		return UAiEventState.FrameRender;
	}
	
	public override UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime)
    {
		if(_otherUnityAI == null){
			return UAiEventState.ExitEvent;
		}
		if(_executeWait == null || _executeWait._delete){
			return UAiEventState.ExitEvent;
		}
		return UAiEventState.FrameRender;
	}
}
