/*
 * Calls CalFunction with slots 0, 1 and 3 and ends in the same call; ReUpdate also ends at once,
 * so the event never stays active.
 */
using UnityEngine;

public class UAiCallFunction : UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        
        CalFunction(unityAI, parameter, 0, 1, 3);
   
        return UAiEventState.ExitEvent;
    }

    public override UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime)
    {
        return UAiEventState.ExitEvent;
    }

}
