/*
 * AI event that ensures the PlayerAi has a RoleComponent, adding one only when its field is null,
 * then exits.
 */
using UnityEngine;

public class PlayerSeting : UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter,DataList groupParameter)
    {
        var ai = (PlayerAi)unityAI;
        if (ai._roleComponent == null)
        {
            ai._roleComponent = ai.gameObject.AddComponent<RoleComponent>();
        }
        return UAiEventState.ExitEvent;
    }
}
