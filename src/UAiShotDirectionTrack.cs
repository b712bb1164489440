/*
 * Launches an object aimed at the scene player and steers it toward the player, with a capped turn
 * on each update, until its lifetime runs out. FirstUpdate reads the target offset, rotation
 * offset, local speed, turn cap and lifetime, points the object straight at the player and moves
 * it through ReUpdate. ReUpdate recomputes the aim angle, turns the z rotation toward it by at
 * most the cap, and moves by speed times the scene time since the last update.
 */
using UnityEngine;

public class UAiShotDirectionTrack : UnityAIEvent {
    public enum Param {
        RotationOffset = 0,
        Speed = 1,
        ShotDistance = 2
    }

    Vector3 _rotationOffset;
    Vector3 _speed;

    Quaternion _rotation;

    Vector3 _targetOffset;
    float _frameMaxAngle;
    float _passTime;
    float _lifeTime;

    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter) {
        _targetOffset = parameter[0];
        _rotationOffset = parameter[1];
        _speed = parameter[2];
        _frameMaxAngle = parameter[3];
        _lifeTime = parameter[4];
        // A lifetime of 0 becomes 1, and the result is kept as an absolute sceneNodeTime deadline:
        // lifetime 2 at time 10 ends after 12.
        _lifeTime = _lifeTime == 0 ? 1 : _lifeTime;
        _lifeTime = unityAI.sceneNodeTime + _lifeTime;

        // The z angle is the arctangent of the slope to the player plus target offset, in degrees,
        // then shifted by the side the object is on. Example: the object at 0,0 and the player at
        // 3,3 with no offset give 45, then -90 for the left side and +90 bring it back to 45. The
        // side test uses the player's x without the offset.
        float angle = 57.29578f * Mathf.Atan((unityAI.transform.position.y - (unityAI.sceneNodeManage.scenePlayer.transform.position.y + _targetOffset.y)) / (unityAI.transform.position.x - (unityAI.sceneNodeManage.scenePlayer.transform.position.x + _targetOffset.x)));

        if(unityAI.transform.position.x - unityAI.sceneNodeManage.scenePlayer.transform.position.x < 0) {
            //target
            angle -= 90;
        } else {
            //head
            angle += 90;
        }
        //sprit base 
        angle += 90;

        if(unityAI.face == GameEnum.face.right) {
            _rotation = Quaternion.Euler(_rotationOffset.x, _rotationOffset.y, angle);
        } else {
            //ui方向每进行一次固定修改需要注意！
            _rotation = Quaternion.Euler(_rotationOffset.x, _rotationOffset.y, angle);
        }

        unityAI.transform.rotation = _rotation;

        _passTime = unityAI.sceneNodeTime;

        return ReUpdate(unityAI, threadRealTime);
    }

    public override UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime) {
        float time = unityAI.sceneNodeTime - _passTime;
        // No scene time has passed since the last update, so nothing turns or moves on this call.
        if(time == 0) {
            return UAiEventState.WaitExecute;
        }
        _passTime = unityAI.sceneNodeTime;

        float targetAngle = 57.29578f * Mathf.Atan((unityAI.transform.position.y - (unityAI.sceneNodeManage.scenePlayer.transform.position.y + _targetOffset.y)) / (unityAI.transform.position.x - (unityAI.sceneNodeManage.scenePlayer.transform.position.x + _targetOffset.x)));
        if(unityAI.transform.position.x - unityAI.sceneNodeManage.scenePlayer.transform.position.x < 0) {
            //target
            targetAngle -= 90;
        } else {
            //head
            targetAngle += 90;
        }
        targetAngle += 90;  //sprit base 

        // eulerAngles.z is read back from the transform in 0 to 360, while targetAngle can be
        // negative.
        var angleDiff = targetAngle - unityAI.transform.rotation.eulerAngles.z;
        // The remainder keeps the sign of angleDiff, so turn falls in -360 to 360. Example:
        // angleDiff = -350 gives turn = -350.
        var turn = angleDiff % 360;

        // Within the cap the rotation snaps straight to the aim angle; otherwise it moves by
        // exactly the cap from the current z.
        if(turn >= -_frameMaxAngle && turn <= _frameMaxAngle) {
            _rotation = Quaternion.Euler(_rotation.eulerAngles.x, _rotation.eulerAngles.y, targetAngle);
        } else {
            // Example with cap 5 and current z 10: target 100 gives turn 90 and the second branch,
            // so z becomes 15; target 0 gives turn -10 and the first branch, so z becomes 5; turn
            // 300 reaches the last branch and also gives 5.
            if(turn < 0 && turn > -180) {
                targetAngle = unityAI.transform.rotation.eulerAngles.z - _frameMaxAngle;
            } else if(turn <= 180 && turn >= -360) {
                targetAngle = unityAI.transform.rotation.eulerAngles.z + _frameMaxAngle;
            } else if(turn > 0 && turn <= 180) {
                targetAngle = unityAI.transform.rotation.eulerAngles.z + _frameMaxAngle;
            } else if(turn > 180 && turn <= 360) {
                targetAngle = unityAI.transform.rotation.eulerAngles.z - _frameMaxAngle;
            }
            _rotation = Quaternion.Euler(_rotation.eulerAngles.x, _rotation.eulerAngles.y, targetAngle);
        }

        // Step length scales with elapsed scene time: speed 4 over 0.5 moves 2 units.
        var lastPos = _speed * time;

        // The new rotation is set before Translate, so the step follows the new heading in the
        // object's own axes.
        unityAI.transform.rotation = _rotation;
        unityAI.transform.Translate(lastPos);

        // The move on the final update still happens before this deadline check.
        if(_lifeTime < unityAI.sceneNodeTime) {
            return UAiEventState.ExitEvent;
        }
        return UAiEventState.WaitExecute;
    }
}
