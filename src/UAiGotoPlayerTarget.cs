/*
 * Moves the AI along x toward where the player stood when the event started, at parameter 0 units
 * per unit of scene time. FirstUpdate fixes the target x and a signed speed, optionally turning
 * the AI to face the direction of travel. ReUpdate then advances by the scene time elapsed since
 * the previous step until the next step would pass the target. The y and z coordinates are never
 * changed.
 */
using UnityEngine;

//---------------------------------------------------
// 朝着玩家前进
//---------------------------------------------------
public class UAiGotoPlayerTarget:UnityAIEvent
{
    /// <summary>
    /// _newPos is scratch for the next position; _targetX is the player's x when the event started;
    /// _skip is the speed, signed by direction; _startTime is the scene time of the last step.
    /// </summary>
    private Vector3 _newPos;
    private float _targetX;
    private float _skip;
    private float _startTime;

    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        if(unityAI.sceneNodeManage.scenePlayer==null)
        {
            return UAiEventState.ExitEvent;
        }
        GameObject gameObject = unityAI.sceneNodeManage.scenePlayer.gameObject;
        // An AI already at the player's x has nothing to do.
        if(unityAI.gameObject.transform.position.x==gameObject.transform.position.x)
        {
            return UAiEventState.ExitEvent;
        }
        _newPos = new Vector3();
        _skip = (float)parameter[0];
        bool changeFace = (bool)parameter[1];
        _targetX = gameObject.transform.position.x;
        // A negative speed moves left when the AI is to the right of the player.
        if (unityAI.gameObject.transform.position.x > gameObject.transform.position.x)
        {
            _skip = _skip * -1.0f;
        }
        if(changeFace)
        {
            // A speed of exactly zero takes the else branch and faces left.
            if (_skip>0)
            {
                unityAI.face = GameEnum.Face.FaceRight;
            }
            else
            {
                unityAI.face = GameEnum.Face.FaceLeft;
            }
        }
        _startTime = unityAI.sceneNodeTime;
        // Returning Update keeps the event alive so ReUpdate runs on later ticks.
        return UAiEventState.Update;
    }

    public override UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime)
    {
        _newPos.x = unityAI.transform.position.x;
        _newPos.y = unityAI.transform.position.y;
        _newPos.z = unityAI.transform.position.z;
        // For example, x = 3, speed 2 and 0.5 elapsed give 4.
        _newPos.x += (unityAI.sceneNodeTime - _startTime) * _skip;
        _startTime = unityAI.sceneNodeTime;

        // A step that would pass the target ends the event without moving, so the AI stops up to
        // one step short. From x 9.5 with target 10, a step to 10.5 exits and leaves the AI at
        // 9.5.
        if(_skip>=0)
        {
            if (_newPos.x > _targetX)
            {
                return UAiEventState.ExitEvent;
            }                            
        }
        else
        {
            if (_newPos.x < _targetX)
            {
                return UAiEventState.ExitEvent;
            }                            
        }        
        unityAI.gameObject.transform.position = _newPos;
        return UAiEventState.Update | UAiEventState.Normal;
    }
}
