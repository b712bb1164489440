/*
 * Sets the global ColliderTouch touch level from parameter[0], cast to the TouchLeve enum.
 */
using UnityEngine;

public class UAiTouchLeve : UnityAIEvent {
	
	public override UAiEventState FirstUpdate(UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter)
	{
		ColliderTouch.s_touchLeve = (ColliderTouch.TouchLeve)(int)(parameter[0]);
		return UAiEventState.ExitEvent;
	}
}
