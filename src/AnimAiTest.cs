/*
 * Animator event that only writes a log line when it is triggered.
 */
using UnityEngine;
public class AnimAiTest : AnimatorAiEvent
{
    public override void Trigger(AnimatorAI animatorAI, DataList eventData,Animator animator, AnimatorStateInfo stateInfo, Collider other)
    {
        Debug.Log("OK");
    }
}
