/*
 * Moves the AI at a constant velocity from parameter 0 for the number of seconds in parameter 1,
 * measured on the AI's sceneNodeTime. Each ReUpdate adds the velocity times the node time elapsed
 * since the last step. The x component is mirrored while the AI faces left.
 */
using UnityEngine;

public class UAiPersistMove : UnityAIEvent
{
	Vector3 _move;
	float _timeEnd;
	
    
    float _timePass;
    
	public override UAiEventState FirstUpdate(UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter){
		_move = (Vector3)parameter[0];
		
		_timePass = unityAI.sceneNodeTime;
		
		_timeEnd = _timePass + (float)parameter[1];
		
        return ReUpdate (unityAI,threadRealTime);
        
	}
	public override UAiEventState ReUpdate(UnityAI unityAI,AiThreadRealTime threadRealTime)
    {
		if(_timePass < _timeEnd)
        {
            // Example: a velocity of (2,0,0) with 0.25 s of node time since the last step, while
            // facing left, moves x by -0.5.
            float deltaTime = unityAI.sceneNodeTime - _timePass;
            _timePass = unityAI.sceneNodeTime;
			Vector3 delta = _move * deltaTime;
			if(unityAI.face == GameEnum.Face.FaceLeft){
				delta.x = -delta.x;
                unityAI.transform.position += delta;
			}else{
			    unityAI.transform.position += delta;
			}
            return UAiEventState.FrameRender;
		}
		return UAiEventState.ExitEvent;
	}
}
