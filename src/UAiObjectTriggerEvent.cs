/*
 * Fires the trigger id in parameter 0, with the value in parameter 1, on another object's UnityAI,
 * or on the calling AI when parameter 2 is null. The event ends at once.
 */
using UnityEngine;

public class UAiObjectTriggerEvent : UnityAIEvent
{
	
	
	public override UAiEventState FirstUpdate(UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter){
        GameObject obj = (GameObject)parameter[2];
        if (obj != null) {
            UnityAI ai = obj.GetComponent<UnityAI>();
            // When parameter 3 is true, the trigger goes to the UnityAI linked through
            // unityAiAcetes instead. A missing or disabled target is skipped.
            if (((bool)parameter[3]) && (bool)(ai)) {
                ai = ai.unityAiAcetes.unityAI;
            }
            if (ai != null && ai.enabled)
            {
                ai.Trigger(GameEnum.TriggerSource.Event, (ThreadDefine.Trigger)(int)parameter[0], (int)parameter[1], null);
            }
        } else {

            unityAI.Trigger(GameEnum.TriggerSource.Event, (ThreadDefine.Trigger)(int)parameter[0], (int)parameter[1], null);
        }
        return UAiEventState.ExitEvent;
	}
}
