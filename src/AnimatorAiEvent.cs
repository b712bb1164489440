/*
 * Runs a subclass's event logic as a small state machine driven by repeated Trigger calls. m_state
 * starts at 2, so the first Trigger runs FirstUpdate; returning ExitEvent there ends the event
 * (state 1), while anything else moves it to state 0. In state 0 each Trigger runs ReUpdate until
 * it returns ExitEvent. The five-argument overloads look up the UnityAI on the animator and
 * forward to six-argument overloads, which return ExitEvent unless overridden. Because m_state is
 * a field of the asset, every caller triggering the same asset shares one progress state.
 */
using UnityEngine;

public class AnimatorAiEvent : ScriptableObject
{
    public virtual void Trigger(AnimatorAI animatorAI, DataList eventData,
	                                        Animator animator, AnimatorStateInfo stateInfo, Collider other)
    {
        switch (m_state)
        {
            case 0:
                if (ReUpdate(animatorAI, eventData, animator, stateInfo, other) == UAiEventState.ExitEvent)
                {
                    m_state = 1;
                }
                break;
            case 1:
                // State 1 is terminal: once finished, no later Trigger call on this asset re-runs
                // either update.
                break;
            case 2:
                if (FirstUpdate(animatorAI, eventData, animator, stateInfo, other) != UAiEventState.ExitEvent)
                {
                    m_state = 0;
                }
                else
                {
                    m_state = 1;
                }
                break;
        }
    }
    public virtual UAiEventState FirstUpdate(AnimatorAI animatorAI, DataList eventData,
													Animator animator, AnimatorStateInfo stateInfo, Collider other)
    {
        // GetComponent returns null when the animator's object has no UnityAI, and that null is
        // passed on to the override.
        return FirstUpdate(animatorAI, eventData, animator.GetComponent<UnityAI>(), animator, stateInfo, other);
    }

    public virtual UAiEventState FirstUpdate(AnimatorAI animatorAI, DataList eventData, UnityAI unityAI,
															Animator animator, AnimatorStateInfo stateInfo, Collider other)
    {
		return UAiEventState.ExitEvent;
    }
    public virtual UAiEventState ReUpdate(AnimatorAI animatorAI, DataList eventData,
											Animator animator, AnimatorStateInfo stateInfo, Collider other)
    {
        return ReUpdate(animatorAI, eventData, animator.GetComponent<UnityAI>(), animator, stateInfo, other);
    }

    public virtual UAiEventState ReUpdate(AnimatorAI animatorAI, DataList eventData, UnityAI unityAI,
														Animator animator, AnimatorStateInfo stateInfo, Collider other)
    {
        return UAiEventState.ExitEvent;
    }

    private int m_state = 2;
}
