/*
 * Moves an AI object in a straight line from where the event starts until it has travelled a set
 * distance. FirstUpdate builds a rotation offset and a speed from groupParameter, adds optional
 * random spread, mirrors both for a left-facing object, records the start position and runs the
 * first step at once through ReUpdate. Each later ReUpdate moves one more fixed step.
 */
using UnityEngine;

public class UAiShot : UnityAIEvent {
    public enum Param {
        RotationOffset = 0,
        Speed = 1,
        ShotDistance = 2
    }

    Vector3 _rotationOffset;
    float _shotDistance;
    Vector3 _speed;

    Vector3 _org;
    Quaternion _oldRotation;

    Quaternion _dir;
    Quaternion _rotation;

    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter) {
        _oldRotation = unityAI.transform.rotation;

        _rotationOffset = (Vector3)groupParameter[(int)Param.RotationOffset];
        // Slot 3 gives a random spread per axis: an axis set to 5 gets an extra offset between -5
        // and 5, and zero skips that axis.
        Vector3 randXYZ = (Vector3)groupParameter[3];
        if(randXYZ.x != 0) {
            _rotationOffset.x += UnityEngine.Random.Range(-randXYZ.x, randXYZ.x);
        }
        if(randXYZ.y != 0) {
            _rotationOffset.y += UnityEngine.Random.Range(-randXYZ.y, randXYZ.y);
        }
        if(randXYZ.z != 0) {
            _rotationOffset.z += UnityEngine.Random.Range(-randXYZ.z, randXYZ.z);
        }

        float speed = (float)groupParameter[(int)Param.Speed];
        float randSpeed = (float)groupParameter[4];
        // A nonzero slot 4 is the upper bound of a random speed whose lower bound is the
        // configured speed, so 2 and 5 give a speed from 2 to 5.
        if(randSpeed != 0) {
            speed = UnityEngine.Random.Range(speed, randSpeed);
        }

        if(unityAI.face == GameEnum.face.right) {
            _speed = new Vector3(speed, 0, 0);

            _rotation = Quaternion.Euler(_rotationOffset.x, _rotationOffset.y, _rotationOffset.z);
            _dir = _rotation;
        } else {
            //ui方向每进行一次固定修改需要注意！
            _speed = new Vector3(speed * -1, 0, 0);

            // Facing left reverses the x speed and turns the shown rotation by 180 around y, while
            // the move direction combines the offset with the rotation held at start.
            _rotation = Quaternion.Euler(_rotationOffset.x, _rotationOffset.y + 180, _rotationOffset.z);
            _dir = Quaternion.Euler(_rotationOffset.x, _rotationOffset.y, _rotationOffset.z) * _oldRotation;
        }

        _shotDistance = (float)groupParameter[(int)Param.ShotDistance];
        _org = unityAI.transform.position;

        return ReUpdate(unityAI, threadRealTime);
    }

    public override UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime) {
        var lastPos = _dir * _speed;
        // Translate works in the object's own axes, so the start rotation is restored for the move
        // and the shown rotation is applied afterwards; otherwise the step would follow the shot's
        // tilt.
        unityAI.transform.rotation = _oldRotation;
        unityAI.transform.Translate(lastPos);
        unityAI.transform.rotation = _rotation;

        // The step is fixed per call, not scaled by time: speed 0.5 and distance 3 exit on the
        // sixth step.
        if(Mathf.Abs(Vector3.Distance(_org, unityAI.transform.position)) >= _shotDistance) {
            return UAiEventState.ExitEvent;
        }
        return UAiEventState.WaitExecute;
    }
}
