/*
 * AI event whose FirstUpdate does nothing and returns ExitEvent at once.
 */
using UnityEngine;

public class PlayerTouch : UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter,DataList groupParameter)
    {
        return UAiEventState.ExitEvent;
    }
}
