/*
 * On trigger, sets the AnimatorAI's attack rate from the float in eventData[0].
 */
using UnityEngine;

public class AnimSeting : AnimatorAiEvent
{
    public override void Trigger(AnimatorAI animatorAI, DataList eventData, Animator animator, AnimatorStateInfo stateInfo, Collider collider)
    {
        animatorAI.attackRate = (float)eventData[0];
    }
}
