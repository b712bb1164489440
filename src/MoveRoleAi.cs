/*
 * Moves the AI's transform by a stored velocity scaled by the sceneNodeTime elapsed since
 * FirstUpdate, mirroring x when facing left. FirstUpdate records the velocity, facing and start
 * time; ReUpdate applies one step and exits.
 */
using UnityEngine;

public class MoveRoleAi : UnityAIEvent {
    private Vector3 _move;
    private Transform _transform;
    private Vector3 _skip;
    private GameEnum.Face _face;
    private float _startTime;

	public override UAiEventState FirstUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
	{
		_move = new Vector3 ();
		_transform = unityAI.transform;
		Vector3 skip = parameter [0];
		_face = (GameEnum.Face)(int)parameter [1];
		unityAI.userData [1] = (int)_face;
		_skip = new Vector3 (skip.x, skip.y, skip.z);
        _startTime = unityAI.sceneNodeTime;
		return UAiEventState.Update;
	}

	public override UAiEventState ReUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime)
	{
        // Elapsed time since the stored start. With skip (2, 0, 0), facing left and 0.5 elapsed, x
        // changes by -1.
        float deltaTime = unityAI.sceneNodeTime - _startTime;
        _startTime = unityAI.sceneNodeTime;
		if (_face == GameEnum.Face.FaceRight) {
            
            _move.x = _skip.x * deltaTime;
            _move.y = _skip.y * deltaTime;
            _move.z = _skip.z * deltaTime;
            
		} else {
			_move.x = _skip.x * -1.0f * deltaTime;
			_move.y = _skip.y * deltaTime;
			_move.z = _skip.z * deltaTime;

		}
		// Adding the current position makes the step relative to where the AI stands.
		_move.x += _transform.position.x;
		_move.y += _transform.position.y;
		_move.z += _transform.position.z;
		_transform.position = _move;

		return UAiEventState.ExitEvent;
	}

	public GameEnum.Face face(UnityAI unityAI) {
        return (GameEnum.Face)(int)unityAI.userData[0];
	}
}
