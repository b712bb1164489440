/*
 * Both first and later updates return Update, so this event stays active and holds its thread
 * until something else interrupts or redirects it.
 */
using UnityEngine;

public class UnityAiNop : UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        return UAiEventState.Update;
    }
    public override UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime)
    {
        return UAiEventState.Update;
    }
}
