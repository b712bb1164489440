/*
 * Moves the AI onto a circle and then orbits it in the XY plane. FirstUpdate fixes the circle's
 * centre once and picks a random start angle on it. State 0 walks the AI to that point. State 1
 * advances the angle over time and leaves the event as soon as the target strays out of a ring
 * around the radius. When _faceOther is set, the AI is turned toward the target on every update.
 */
using UnityEngine;
using System.Xml.Serialization;
using System;
/// <summary>
/// 绕旋转中心游戏角色
/// </summary>
public class UAiCircularMove : UnityAIEvent
{

    private float _r;
    private float _angle;
    private float _speed;
    private Transform _trackTarget;
    private Vector3 _currentOrg;
    private float _circularSize;
    private float _trackSpeed;
    private bool _faceOther;

    private Vector3 _1_target;
    private float _1_angle;
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        GameObject track = (GameObject)(parameter[0] as UnityObjectData).obj;
        if (track == null)
        {
            return UAiEventState.ExitEvent;
        }
        _circularSize = ((FloatData)parameter[2]).Value;
        _trackTarget = track.transform;
        _r = ((FloatData)parameter[3]).Value;
        _trackSpeed = ((FloatData)parameter[4]).Value;
        _speed = ((FloatData)parameter[5]).Value;
        _faceOther = ((BoolData)parameter[6]).Value;

        // The centre is the point r units from the target toward the AI. For example, target
        // (10,0), AI (0,0) and r 3 give centre (7,0). It is not updated afterwards.
        _currentOrg = _trackTarget.transform.position - Vector3.Normalize(_trackTarget.position - unityAI.transform.position) * _r;

        _1_angle = UnityEngine.Random.Range(0f, 360f);
        _1_target = CircularPos(_currentOrg, _r, _1_angle);

        return ReUpdate(unityAI, threadRealTime);
    }

    /// <summary>
    /// 0 while walking to the start point, 1 while orbiting.
    /// </summary>
    private int _state;
    public override UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime)
    {
        if (_faceOther && _trackTarget != null)
        {
            if (_trackTarget.transform.position.x > unityAI.transform.position.x)
            {
                unityAI.face = GameEnum.Face.FaceRight;
            }
            else
            {
                unityAI.face = GameEnum.Face.FaceLeft;
            }
        }

        switch (_state)
        {
            case 0:
                return Goto_1_target(unityAI);
            case 1:
                return _2_Circular(unityAI);
            default:
                return UAiEventState.Update;
        }
    }


    private UAiEventState Goto_1_target(UnityAI unityAI)//移动到圆周上
    {
        // Each call moves a fixed _trackSpeed units, not scaled by time. Once within one step, the
        // AI snaps onto the point and orbiting starts from that angle.
        Vector3 velocity = _trackSpeed * Vector3.Normalize(_1_target - unityAI.transform.position);
        unityAI.transform.position += velocity;
        if (Vector3.Distance(unityAI.transform.position, _1_target) <= _trackSpeed)
        {
            _state = 1;
            _angle = _1_angle;
            unityAI.transform.position = _1_target;
        }
        return UAiEventState.Update;
    }

    public UAiEventState _2_Circular(UnityAI unityAI)//绕圆
    {
        if (_trackTarget == null)
        {
            return UAiEventState.ExitEvent;
        }
        // _speed is in degrees per second. The angle wraps by subtracting 360 once it passes 360.
        _angle += _speed * UnityEngine.Time.fixedDeltaTime;
        if (_angle > 360)
        {
            _angle = _angle - 360;
        }
        // The target must stay farther than r − size and no farther than r + size from the centre;
        // otherwise the event exits. For example, r 3 and size 1 allow distances above 2 up to 4.
        if (!IsInCircle(_currentOrg.x, _currentOrg.y, _r + _circularSize, _trackTarget.position.x, _trackTarget.position.y))
        {
            return UAiEventState.ExitEvent;
        }
        if (IsInCircle(_currentOrg.x, _currentOrg.y, _r - _circularSize, _trackTarget.position.x, _trackTarget.position.y))
        {
            return UAiEventState.ExitEvent;
        }
        unityAI.transform.position = CircularPos(_currentOrg, _r, _angle);
        return UAiEventState.Update;
    }
    
    /// <summary>
    /// 以圆心为原点，转动角度等于angle时，获取目标的位置坐标。
    /// </summary>
    private Vector3 CircularPos(Vector3 center, float r, float angle)
    {
        // Degrees are converted to radians here; z is taken from the centre.
        float x = center.x + r * Mathf.Cos(angle * Mathf.PI / 180);
        float y = center.y + r * Mathf.Sin(angle * Mathf.PI / 180);
        return new Vector3(x, y, center.z);
    }
    /// <summary>
    /// 求出点是否在圆内（x0、y0、r代表圆点坐标和半径）
    /// </summary>
    public bool IsInCircle(float x0, float y0, float r, float x, float y)
    {
        return Math.Sqrt((x - x0) * (x - x0) + (y - y0) * (y - y0)) <= r;
    }
}
