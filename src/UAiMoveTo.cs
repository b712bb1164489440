/*
 * Moves the AI in a straight line to another object's position over several frames. It advances a
 * fixed distance per ReUpdate call rather than per second. FirstUpdate records the start, the
 * target and the distance and runs the first step, and ReUpdate returns FrameRender until the
 * target is reached.
 */
using UnityEngine;

public class UAiMoveTo : UnityAIEvent
{
	float _distance;
    Vector3 _orgPos;
    Vector3 _dstPos;
	
	float _speed;
	float _pass;
	Vector3 _newPos;
	public override UAiEventState FirstUpdate(UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter){
		
        // A CameraFollwPlayer on the same object is turned off before moving, and nothing in this
        // class turns it back on.
        CameraFollwPlayer camera = unityAI.GetComponent<CameraFollwPlayer>();
        if (camera != null) {
            camera.enabled = false;
        }
		
		
		GameObject obj = (GameObject)parameter[0];
		if(obj == null){
			return UAiEventState.ExitEvent;
		}
		_speed = (float)parameter[1];
		// A speed of 0 makes an instant jump, and a distance of 0 ends the event without moving.
		if(_speed == 0){
			unityAI.transform.position = obj.transform.position;
			return UAiEventState.ExitEvent;
		}
		_pass = 0;

        _orgPos = unityAI.transform.position;
        _dstPos = obj.transform.position;
        _distance = Mathf.Abs(Vector3.Distance(unityAI.transform.position,obj.transform.position));
		if(_distance == 0){
			return UAiEventState.ExitEvent;
		}

		
        _newPos = new Vector3();
        return ReUpdate(unityAI, threadRealTime); ;
	}
	
	public override UAiEventState ReUpdate(UnityAI unityAI,AiThreadRealTime threadRealTime)
    {
		_pass += _speed;
		
		// Example: a distance of 10 and a speed of 3 give steps at 3, 6 and 9. The next step
		// reaches 12, which exceeds 10, so the AI snaps to the target and the event exits.
		if(_pass > _distance){
			_pass = _distance;
			unityAI.transform.position = _dstPos;
			return UAiEventState.ExitEvent;
		}

        float percent = _pass / _distance;

       
        float offsetx = (_dstPos.x - _orgPos.x) * percent;
        float offsety = (_dstPos.y - _orgPos.y) * percent;
        float offsetz = (_dstPos.z - _orgPos.z) * percent;

        _newPos.x = _orgPos.x + offsetx;
        _newPos.y = _orgPos.y + offsety;
        _newPos.z = _orgPos.z + offsetz;
        unityAI.transform.position = _newPos;
		return UAiEventState.FrameRender;
	}
}
