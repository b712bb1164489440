/*
 * Steps a PlayerAi left or right along x by its _moveSpeed once per event, then exits.
 */
using UnityEngine;

public class RoleAiWalk : UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        // The direction comes from the group parameters, not from the event's own list.
        GameEnum.Direction direction = (GameEnum.Direction)(int)groupParameter[0];
        // The cast throws InvalidCastException when the AI is not a PlayerAi.
        PlayerAi palyerAi = (PlayerAi)unityAI;
        // Directions other than Left and Right leave the position unchanged.
        switch (direction)
        {
            case GameEnum.Direction.Left:
                palyerAi.transform.position =new Vector3(palyerAi.transform.position.x - palyerAi._moveSpeed, palyerAi.transform.position.y, palyerAi.transform.position.z);
                break;
            case GameEnum.Direction.Right:
                palyerAi.transform.position = new Vector3(palyerAi.transform.position.x + palyerAi._moveSpeed, palyerAi.transform.position.y, palyerAi.transform.position.z);
                break;
        }
        return UAiEventState.ExitEvent;
    }

    public override UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime)
    {
        return UAiEventState.ExitEvent;
    }
}
