/*
 * Restarts the animator state named by the first parameter on layer 0. When an Animator exists, it
 * also marks a RoleAI as idle. The event then stays running, because ReUpdate never exits.
 */
using UnityEngine;

public class RoleAiIdle : UnityAIEvent {
	public override UAiEventState FirstUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
	{
		Animator animator = unityAI.GetComponent<Animator>();
		if (animator != null) {
			animator.Play(parameter[0]._stringV, 0, 0.0f); 
            
            RoleAI roleAi = unityAI as RoleAI;
            if (roleAi != null)
            {
                roleAi.roleState = RoleAI.RoleState.Idle;
            }
		}
		return UAiEventState.Update;
	}

	public override UAiEventState ReUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime)
	{

		return UAiEventState.Update;
	}
}
