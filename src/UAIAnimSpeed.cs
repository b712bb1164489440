/*
 * Sets the AI's Animator playback speed to the float in parameter 0 and ends at once; an AI
 * without an Animator is left as it is.
 */
using UnityEngine;

public class UAIAnimSpeed : UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        Animator animator = unityAI.gameObject.GetComponent<Animator>();
        if (animator!=null)
        {
            animator.speed = (float)parameter[0];
        }

        return UAiEventState.ExitEvent;
    }
}
