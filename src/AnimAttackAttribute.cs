/*
 * On trigger, stores the whole event data list on the AnimatorAI as its current attack attribute.
 */
using UnityEngine;

public class AnimAttackAttribute:AnimatorAiEvent
{
    public override void Trigger(AnimatorAI animatorAI, DataList eventData, Animator animator,
        AnimatorStateInfo stateInfo, Collider other)
    {
        animatorAI.attackAttribute = eventData;
    }
}
