/*
 * Moves the AI from its start position to a target object over a set time, measured on
 * unityAI.sceneNodeTime. A vertical lift rises linearly to parameter 1 at the halfway point and
 * falls back to zero. The AI then snaps onto the target and the event ends.
 */
using UnityEngine;

public class UAiAirTo : UnityAIEvent
{
    private Transform _tarns;
    private float _offsetY;
    private float _time;
    private Vector3 _orgPos;
    private float _timeStart;

    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        GameObject gameObject = (GameObject)parameter[0];
        if (gameObject == null)
        {
            return UAiEventState.ExitEvent;
        }

        _tarns = gameObject.transform;
        _offsetY = (float)parameter[1];
        _time = (float)parameter[2];
        _orgPos = unityAI.transform.position;
        _timeStart = unityAI.sceneNodeTime;

        return ReUpdate(unityAI, threadRealTime);

    }

    public override UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime)
    {
        float timeLast = unityAI.sceneNodeTime - _timeStart;
        // The target position is read on every update, so a moving target is followed.
        Vector3 offset = _tarns.position - _orgPos;

        float scaleTotal = timeLast / _time;
        // Example: a lift of 2 over 1 second adds 1 at 0.25 s, 2 at 0.5 s and 1 at 0.75 s. A time
        // of 0 makes the ratio infinite or NaN, both comparisons fail, and the last branch snaps
        // to the target at once.
        if (scaleTotal <= 0.5f)
        {
            offset.x = _orgPos.x + offset.x * scaleTotal;
            offset.y = _orgPos.y + offset.y * scaleTotal + _offsetY * 2 * scaleTotal;
            offset.z = _orgPos.z + offset.z * scaleTotal;

            unityAI.transform.position = offset;
        }
        else if (scaleTotal > 0.5f && scaleTotal < 1)
        {
            offset.x = _orgPos.x + offset.x * scaleTotal;
            offset.y = _orgPos.y + offset.y * scaleTotal + _offsetY * 2 -_offsetY * 2 * scaleTotal;
            offset.z = _orgPos.z + offset.z * scaleTotal;

            unityAI.transform.position = offset;
        }
        else
        {
            unityAI.transform.position = _tarns.position;
            return UAiEventState.ExitEvent;
        }
        return UAiEventState.FrameRender | UAiEventState.Custom;
    }
}
