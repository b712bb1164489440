/*
 * Moves a GameObject along a thrown arc or along a straight line over time. StartGravity copies
 * the gravity settings, mirrors the horizontal speed when the object does not face right, resets
 * the offsets and picks a starting state. The caller then calls GravityUpdate once per frame. That
 * call measures the time since the previous call and advances the state machine in the private
 * overload. It then adds only the change in the computed offset to the transform, so movement that
 * other code gives the object is kept.
 */
using UnityEngine;
using static UnityAiGravity;

public class GameObjectGravity : MonoBehaviour
{
    GameStruct.Gravity _gravity;
    /// <summary>
    /// Offset from the start point for the current elapsed time; _lastPos holds the offset already
    /// added to the transform, and their difference is the step applied each frame.
    /// </summary>
    Vector2 _currentPos;
    // 飞行状态
    GravityState _doGravityState;
    Vector3 _newPos;
    Vector2 _lastPos;
    /// <summary>
    /// Highest y offset seen while rising. It starts at float.MinValue so the first sample becomes
    /// the maximum.
    /// </summary>
    float _maxHeight;
    float _passTime;
    /// <summary>
    /// Time stamp of the previous GravityUpdate call, refreshed on each call so every call measures
    /// one frame's step.
    /// </summary>
    float _startTime;

    public void StartGravity(GameStruct.Gravity gravity, GameEnum.Face face)
    {
        this._gravity = gravity;
        // A null argument returns before any state is reset, so GravityUpdate must not follow a
        // null start.
        if (this._gravity == null)
            return;
        // Works on a private copy so the sign flip and the StopT defaults below leave the caller's
        // object unchanged.
        this._gravity = new GameStruct.Gravity();
        _gravity._declineStop = gravity._declineStop;
        _gravity._Gt = gravity._Gt;
        _gravity._Gx = gravity._Gx;
        _gravity._Gy = gravity._Gy;
        _gravity._StopT = gravity._StopT;
        _gravity._valid = gravity._valid;
        
        // 如果反方向
        if (face != GameEnum.Face.Right)
            _gravity._Gx *= -1;

        _maxHeight = float.MinValue;
        _passTime = 0;
        _lastPos.x = 0;
        _lastPos.y = 0;
        _currentPos.x = 0;
        _currentPos.y = 0;
        // With no vertical speed the path is a straight line that ends after StopT, defaulting to
        // 0.5 s. With vertical speed, StopT defaults to float.MaxValue so that only the fall
        // distance ends the flight.
        if (_gravity._Gy == 0)
        {
            if (_gravity._StopT == 0)
                _gravity._StopT = 0.5f;

            _doGravityState = GravityState.Translation;
        }
        else
        {
            if (_gravity._StopT == 0)
                _gravity._StopT = float.MaxValue;

            _doGravityState = GravityState.Up;
        }
        _newPos = new Vector3();
        _startTime = Time.time;
    }

    public bool GravityUpdate()
    {
        // Example: a previous call at 2.00 s and a current time of 2.02 s give a 0.02 s step.
        float deltaCurrentTime = Time.time - _startTime;
        _startTime = Time.time;
        // When the logic step reports the end, this returns false without moving the transform for
        // that step; true means the object moved and flight continues.
        if (GravityUpdate(deltaCurrentTime))
            return false;

        float x = _currentPos.x - _lastPos.x;
        float y = _currentPos.y - _lastPos.y;
        _lastPos.x = _currentPos.x;
        _lastPos.y = _currentPos.y;
        _newPos.x = transform.position.x + x;
        _newPos.y = transform.position.y + y;
        _newPos.z = transform.position.z;
        transform.position = _newPos;
        return true;
    }

    private void LogicPosUpdate()
    {
        // Example: Gt 1, Gx 4, Gy 10 and 0.5 s passed give f 0.5, x 2 and y = 10×0.5 − 9.8×0.25 =
        // 2.55. The y value peaks where f = Gy / 19.6.
        float f = _passTime * _gravity._Gt;
        _currentPos.x = _gravity._Gx * f;
        if (_gravity._Gy != 0)
            _currentPos.y = _gravity._Gy * f - 9.8f * (float)System.Math.Pow((double)f, 2);
        else
            _currentPos.y = 0;
    }

    /// <summary>
    /// 逻辑飞行处理
    /// </summary>
    /// <param name="deltaTime"></param>
    /// <returns>通知结束</returns>
    private bool GravityUpdate(float deltaTime)
    {
        _passTime += deltaTime;
        switch(_doGravityState)
        {
            case GravityState.Up:
                _doGravityState = GravityState.UpPass;
                goto case GravityState.UpPass;
            case GravityState.UpPass:
                LogicPosUpdate();
                // Rising lasts until y first drops below the highest value seen; from the next
                // step on, the falling checks run instead.
                _maxHeight = (float)System.Math.Max((double)_currentPos.y, (double)_maxHeight);
                if (_currentPos.y < _maxHeight)
                    _doGravityState = GravityState.Down;
                if (_passTime >= _gravity._StopT)
                {
                    _doGravityState = GravityState.Over;
                    return true;
                }
                return false;
            case GravityState.Down:
                _doGravityState = GravityState.DownPass;
                goto case GravityState.DownPass;
            case GravityState.DownPass:
                LogicPosUpdate();
                if (_passTime >= _gravity._StopT)
                {
                    _doGravityState = GravityState.Over;
                    return true;
                }
                
                // Ends once the object has fallen declineStop below its peak, so a declineStop of
                // 0 ends the flight on the first falling step.
                if (_maxHeight - _currentPos.y >= _gravity._declineStop)
                {
                    _doGravityState = GravityState.Over;
                    return true;
                }
                return false;
            case GravityState.Translation:
                LogicPosUpdate();
                if (_passTime >= _gravity._StopT)
                {
                    _doGravityState = GravityState.Over;
                    return true;
                }
                return false;
            // Over and OverPass keep returning true, so further calls report the end without
            // moving the object.
            case GravityState.Over:
                _doGravityState = GravityState.OverPass;
                goto case GravityState.OverPass;
            case GravityState.OverPass:
                return true;
            default:
                Debug.Assert(false);
                break;
        }
        return false;
    }

    /// <summary>
    /// 飞行状态
    /// </summary>
    public enum GravityState
    {
        Up,
        UpPass,
        Down,
        DownPass,
        Translation,
        Over,
        OverPass,
    }
}
