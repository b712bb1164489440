/*
 * Compares one of the AI's user-data slots with a value carried in the event data, fires the
 * then-branch or the else-branch to match, and ends the event on its first update.
 */
using UnityEngine;
using static ValueOperation;

public class AnimAiIfUserData : AnimAiIndicatorElse
{
    public override UAiEventState FirstUpdate(AnimatorAI animatorAI, DataList eventData, UnityAI unityAI, Animator animator, AnimatorStateInfo stateInfo, Collider other)
    {
        // eventData[0] indexes unityAI.userData, eventData[1] holds the Operation as an int, and
        // eventData[2] is the right-hand operand.
        int a = (int)eventData[0];
        DataUnit du = unityAI.userData[a];
        Operation op = (Operation)(int)eventData[1];
        DataUnit dc = eventData[2];
        // If Cmp gives any result other than Then or Else, neither branch fires and the event
        // still exits.
        switch (DataList.Cmp( du, op, dc,unityAI))
        {
            case DataList.CmpResult.Then:
                triggerThen(unityAI, eventData, null);
                break;
            case DataList.CmpResult.Else:
                triggerElse(unityAI, eventData, null);
                break;
        }

        return UAiEventState.ExitEvent;
    }
}
