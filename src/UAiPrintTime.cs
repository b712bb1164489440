/*
 * Ends at once by returning ExitEvent, reading none of its parameters and changing no state.
 */
using UnityEngine;

public class UAiPrintTime : UnityAIEvent
{
	public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        return UAiEventState.ExitEvent;
	}
}
