/*
 * Passes this event's parameter list to the UnityAiCallBack on the same object, if present, and
 * ends in the same call.
 */
using UnityEngine;

public class UAiCallBack : UnityAIEvent
{

    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        UnityAiCallBack uAiCall = unityAI.GetComponent<UnityAiCallBack>();

        if(uAiCall != null)
        {
            uAiCall.CallBack(parameter);
        }


        return UAiEventState.ExitEvent;
    }
}
