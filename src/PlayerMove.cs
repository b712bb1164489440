/*
 * AI event that moves a PlayerAi along x by its _moveSpeed in the direction taken from the group
 * parameters, and ends after that one step.
 */
using UnityEngine;

public class PlayerMove : UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter,DataList groupParameter)
    {
        // groupParameter[0] is cast to int, then to the enum; unityAI must be a PlayerAi or the
        // cast throws InvalidCastException.
        var direction = (GameEnum.Direction)(int)groupParameter[0];
        var playerAi = (PlayerAi)unityAI;
        switch (direction)
        {
            case GameEnum.Direction.Left:
                // Example: x 3, _moveSpeed 0.5, Left gives 2.5 with y and z kept; the step is per
                // event run, not scaled by time. Directions other than Left and Right leave the
                // position unchanged.
                playerAi.transform.position = new Vector3(playerAi.transform.position.x - playerAi._moveSpeed, playerAi.transform.position.y, playerAi.transform.position.z);
                break;
            case GameEnum.Direction.Right:
                playerAi.transform.position = new Vector3(playerAi.transform.position.x + playerAi._moveSpeed, playerAi.transform.position.y, playerAi.transform.position.z);
                break;
            case GameEnum.Direction.None:
                break;
        }
        // Both updates return ExitEvent, so the event never runs past one step.
        return UAiEventState.ExitEvent;
    }
    public override UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime)
    {
        return UAiEventState.ExitEvent;
    }
}
