/*
 * An AI event that does nothing on its first update and ends itself at once.
 */
using UnityEngine;

public class UnityAiDebugLog : UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        return UAiEventState.ExitEvent;
    }
}
