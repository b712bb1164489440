/*
 * Sets an Animator parameter from event data: index 0 is the parameter id, index 1 its type and
 * index 2 the new value.
 */
using UnityEngine;

public class AnimParam : AnimatorAiEvent
{
    public override void Trigger(AnimatorAI animatorAI, DataList eventData, Animator animator, AnimatorStateInfo stateInfo, Collider collider)
    {
        // Only Bool, Int and Float have cases, so Trigger parameters are ignored.
        switch ((AnimatorControllerParameterType)(int)eventData[1])
        {
            case AnimatorControllerParameterType.Bool:
                // The id is passed as an int, so the hash-id overloads of the setters are used
                // rather than the name overloads.
                animator.SetBool((int)eventData[0], (bool)eventData[2]);
                break;
            case AnimatorControllerParameterType.Int:
                animator.SetInteger((int)eventData[0], (int)eventData[2]);
                break;
            case AnimatorControllerParameterType.Float:
                animator.SetFloat((int)eventData[0], (float)eventData[2]);
                break;
        }
    }
}
