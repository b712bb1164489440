/*
 * Ends immediately in both FirstUpdate and ReUpdate without reading its parameters or touching the
 * AI.
 */
using UnityEngine;
using InControl;

public class UAiPlayerTiggerEvent : UnityAIEvent
{
	
	public override UAiEventState FirstUpdate(UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter){
		return UAiEventState.ExitEvent;
	}
	
	public override UAiEventState ReUpdate(UnityAI unityAI,AiThreadRealTime threadRealTime)
    {
		return UAiEventState.ExitEvent;
	}
	
}
