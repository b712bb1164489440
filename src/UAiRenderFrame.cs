/*
 * Ends at once, returning ExitEvent with the NotCheckDistory flag also set.
 */
using UnityEngine;

public class UAiRenderFrame : UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
	{
		return UAiEventState.ExitEvent | UAiEventState.NotCheckDistory;
	}
}
