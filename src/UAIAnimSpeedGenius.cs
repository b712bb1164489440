/*
 * Sets the Animator speed to 1 plus parameter 0 plus a RoleGenius bonus chosen by parameter 1,
 * then ends. Nothing changes unless both an Animator and a RoleGenius are present.
 */
using UnityEngine;
public class UAIAnimSpeedGenius : UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        Animator animator = unityAI.gameObject.GetComponent<Animator>();
        if (animator != null)
        {
            RoleGenius roleGenius = unityAI.GetComponent<RoleGenius>();
            if (roleGenius != null)
            {
                float value = (float)parameter[0];
                int type = (int)parameter[1];
                // Type 0 adds the _增加移动速度 bonus, 1 adds the _增加攻击速度 bonus, and any other value
                // adds none; for example, value 0.2 with a bonus of 0.1 gives speed 1.3.
                switch (type)
                {
                    case 0:
                        animator.speed = 1f + value + roleGenius._增加移动速度;
                        break;
                    case 1:
                        animator.speed = 1f + value + roleGenius._增加攻击速度;
                        break;
                    default:
                        animator.speed = 1f + value;
                        break;
                }
            }
        }
        return UAiEventState.ExitEvent;
    }
}
