/*
 * Assigns the value in eventData[1] to the AI's user-data slot at index eventData[0], then ends
 * the event on its first update.
 */
using UnityEngine;

public class AnimAiUserData : AnimatorAiEvent
{
    public override UAiEventState FirstUpdate(AnimatorAI animatorAI, DataList eventData, UnityAI unityAI, Animator animator, AnimatorStateInfo stateInfo, Collider other)
    {
        int a = (int)eventData[0];
        DataUnit dAssignment = unityAI.userData[a];
        DataUnit dValue = eventData[1];
        DataList.ValueOp(dAssignment, DataList.VAROP._赋值, dValue, unityAI);
        return UAiEventState.ExitEvent;
    }
}
