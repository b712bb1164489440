/*
 * Fires a trigger on the AI at the other side of a collision. It takes the AI behind the Other
 * trigger box, switches to the My box when that AI is the running AI itself, and then calls
 * Trigger with the trigger id and value from parameters 0 and 1.
 */
using UnityEngine;

public class UAiCollideOtherTrigger : UnityAIEvent {
	public override UAiEventState FirstUpdate( UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter ) {
		if( groupParameter == null ) {
			return UAiEventState.ExitEvent;
		}
		
		TriggerBox submit = (TriggerBox)groupParameter[(int)TriggerBox.ParameIndex.Other];
		if( submit != null ) {
			UnityAI submitUnityAIGroup = submit.GetUnityAI();
			if( submitUnityAIGroup != null ) {
				// If the My slot holds null, the target stays the running AI itself.
				if( submitUnityAIGroup.Equals( unityAI ) == true ) {
					submit = (TriggerBox)groupParameter[(int)TriggerBox.ParameIndex.My];
					if( submit != null ) {
						submitUnityAIGroup = submit.GetUnityAI();
					}
				}
				if( submitUnityAIGroup == null ) {
					return UAiEventState.ExitEvent;
				}
				ThreadDefine.Trigger trigger = (ThreadDefine.Trigger)(int)parameter[0];
				// A false result with parameter 2 set retries once with the fallback trigger and
				// value from parameters 3 and 4; the retry's result is not checked.
				if( submitUnityAIGroup.Trigger( GameEnum.TriggerSource.Event,trigger,(int)parameter[1],parameter ) == false ) {
					if( (bool)parameter[2] == true ) {
						trigger = (ThreadDefine.Trigger)(int)parameter[3];
						submitUnityAIGroup.Trigger( GameEnum.TriggerSource.Event,trigger,(int)parameter[4],parameter );
					}
				}
			}
		}

		return UAiEventState.ExitEvent;
	}
}
