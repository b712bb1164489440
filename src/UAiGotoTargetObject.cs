/*
 * Works like UAiGotoPlayerTarget, but the target is the GameObject in parameter 2 rather than the
 * player. FirstUpdate fixes the target's x and a signed speed from parameter 0, optionally setting
 * the facing from parameter 1. ReUpdate moves the AI along x by elapsed scene time until the next
 * step would pass that x.
 */
using UnityEngine;

//---------------------------------------------------
// 朝着目标对象物体前进
//---------------------------------------------------
public class UAiGotoTargetObject : UnityAIEvent
{
    /// <summary>
    /// _targetX is captured once, so later movement of the target object is not followed.
    /// </summary>
    private Vector3 _newPos;
    private float _targetX;
    private float _skip;
    private float _startTime;

    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        GameObject gameObject = (GameObject)parameter[2];
        if(gameObject==null)
        {
            return UAiEventState.ExitEvent;
        }
        if(unityAI.gameObject.transform.position.x==gameObject.transform.position.x)
        {
            return UAiEventState.ExitEvent;
        }
        _newPos = new Vector3();
        _skip = (float)parameter[0];
        bool changeFace = (bool)parameter[1];
        _targetX = gameObject.transform.position.x;
        if (unityAI.gameObject.transform.position.x > gameObject.transform.position.x)
        {
            // Speed is negated when the AI is to the right of the target, so the motion always
            // heads toward it.
            _skip = _skip * -1.0f;
        }
        if(changeFace)
        {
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
        return UAiEventState.Update;
    }

    public override UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime)
    {
        _newPos.x = unityAI.transform.position.x;
        _newPos.y = unityAI.transform.position.y;
        _newPos.z = unityAI.transform.position.z;
        // The step is elapsed scene time times the signed speed. _startTime is then reset so each
        // tick moves only by its own interval.
        _newPos.x += (unityAI.sceneNodeTime - _startTime) * _skip;
        _startTime = unityAI.sceneNodeTime;
        // The overshooting step is never applied: the event exits and the AI keeps its last
        // position short of the target.
        if (_skip >= 0)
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
