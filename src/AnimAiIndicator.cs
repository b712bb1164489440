/*
 * Redirects a UnityAI to another AI group when the event runs. The indicator type and the target
 * group id come from the event data, and that same data list is handed to the group as its
 * parameters.
 */
using GameDefine;
using UnityEngine;

public class AnimAiIndicator : AnimatorAiEvent
{
    public override UAiEventState FirstUpdate(AnimatorAI animatorAI, DataList eventData, UnityAI unityAI, Animator animator, AnimatorStateInfo stateInfo, Collider other)
    {
        // With no AI there is nothing to redirect, so the event just exits.
        if (unityAI != null)
        {

            Indicator(unityAI,eventData,eventData);
        }
        return UAiEventState.ExitEvent;
    }

    public void Indicator(UnityAI selfUnityAI, DataList eventData, DataList groupParameter)
    {
        // Indices -1 and -2 hold the type and the group id. Each thread variant is handled exactly
        // like its plain jump or call.
        UnityAiIndicator.IPtype type = (UnityAiIndicator.IPtype)(int)eventData[-1];
        int id = (int)eventData[-2];
        switch (type)
        {
            case UnityAiIndicator.IPtype.None:
                break;
            case UnityAiIndicator.IPtype.Jmp:
            case UnityAiIndicator.IPtype.ThreadJmp:
                selfUnityAI.JmpAiGroup(id, groupParameter);
                break;
            case UnityAiIndicator.IPtype.Call:
            case UnityAiIndicator.IPtype.ThreadCall:
                selfUnityAI.CallAiGroup(id, groupParameter);
                break;
        }
    }
}
