/*
 * Sets the movement scale of the UnityAI that owns the other trigger box, groupParameter[1], to
 * parameter[0], then ends the event. A box with no UnityAI leaves everything unchanged.
 */
using UnityEngine;

public class UAiCollideMoveScale : UnityAIEvent
{
    public UAiCollideMoveScale()
    {
    }

    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        TriggerBox targetUnityAi = (Object)groupParameter[1] as TriggerBox;
        UnityAI unityAi = targetUnityAi.GetUnityAI();
        if (unityAi)
        {
            unityAi.moveSclar = (float)parameter[0];
        }
        return UAiEventState.ExitEvent;
    }
}
