/*
 * Drives a scripted jump or flat move for a UnityAI object. GravityFirst sets up a run from the
 * object's depositGravity. Each tick, GravityUpdate or GravityUpdateFloor measures the elapsed
 * aiTime and advances a small state machine. That machine plays animator states and recomputes an
 * offset from the start point with LogicPosUpdate. Only the change since the previous tick is
 * added to the transform, so other movement applied to the transform during the run is kept. The
 * floor variant also stops the fall at a fixed height set through SetFloorHigh, which defaults to
 * 0.
 */
using UnityEngine;
using System;

public class UnityAiGravity : UnityAiIndicator
{
    /// <summary>
    /// Phases of a run. Up, Down and Over only play their animator state and move on to UpPass,
    /// DownPass and OverPass within the same tick. UpPass, DownPass and Translation compute motion.
    /// OverPass falls through to the default case, which ends the run.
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
    /// <summary>
    /// Slot positions in the event's parameter list; UnityAiGravity2 reads mass, the three animator
    /// state hashes, the face flag and the floor height from these indices.
    /// </summary>
    public enum Index
    {
        Mass,
        AnimatorStateHashUp,
        AnimatorStateHashDown,
        AnimatorStateHashOver,
        DisableFaceStrength,
        AnimatorStateLayer,
        FloorHigh,
    }
    /// <summary>
    /// Gravity settings for the current run, taken from Clone() of unityAI.depositGravity;
    /// GravityFirst may negate _Gx and fill in a default _StopT.
    /// </summary>
    private GameStruct.Gravity _gravity;
    /// <summary>
    /// _currentPos is the offset from the start point computed for this tick, and _lastPos is the
    /// offset already applied; their difference is what gets added to the transform.
    /// </summary>
    private Vector3 _currentPos;
    private GravityState _doGravityState = GravityState.Up;
    private Vector3 _newPos, _lastPos;
    /// <summary>
    /// Highest y offset seen during UpPass, starting from float.MinValue so the first computed
    /// offset replaces it; the fall in DownPass is measured from it.
    /// </summary>
    private float _maxHeight;
    /// <summary>
    /// Accumulated run time in aiTime units, compared with _StopT and scaled by _Gt in
    /// LogicPosUpdate.
    /// </summary>
    private float _passTime;
    private BlockCallBack _blockCallBack;
    private float _mass;
    /// <summary>
    /// Animator state hashes played on layer 0 from normalized time 0 when entering Up, Down and
    /// Over; a hash of 0 skips that animation.
    /// </summary>
    private int _animatorStateHashUp, _animatorStateHashDown, _animatorStateHashOver;
    private bool _triggerOnFloor = false;
    /// <summary>
    /// aiTime at the previous tick, so each update receives only the time since the last one.
    /// </summary>
    private float _startTime = 0.0f;
    /// <summary>
    /// World y at which GravityUpdateFloor lands the object; only that variant reads it.
    /// </summary>
    private float _floorHigh = 0;

    public void SetFloorHigh(float floorHigh)
    {
        _floorHigh = floorHigh;
    }

    public UAiEventState GravityFirst(UnityAI unityAI, float mass, int animatorStateHashUp, int animatorStateHashDown, int animatorStateHashOver, bool disableFaceStrength)
    {
        // Without depositGravity there is nothing to simulate, so the event ends at once.
        if (unityAI.depositGravity == null)
        {
            return UAiEventState.ExitEvent;
        }
        _gravity = unityAI.depositGravity.Clone();

        // Unless disableFaceStrength is set, horizontal speed is mirrored when the object does not
        // face right, so the same settings push it the other way.
        if (disableFaceStrength == false && unityAI.face != AIFace.Right)
        {
            _gravity._Gx *= -1;
        }
        _maxHeight = float.MinValue;
        _lastPos.x = 0;
        _lastPos.y = 0;
        _lastPos.z = 0;
        _currentPos.x = 0;
        _currentPos.y = 0;
        _currentPos.z = 0;

        // A zero vertical value means a flat move: it starts in Translation and, when no stop time
        // is given, ends after at most 0.5 time units.
        if (_gravity._Gy == 0.0f)
        {
            // 走路去停止时间
            if (_gravity._StopT == 0)
            {
                _gravity._StopT = 0.5f;
            }
            _doGravityState = GravityState.Translation;
        }
        else
        {
            // 重力跳躍停止時間
            if (_gravity._StopT == 0)
            {
                // A jump with no stop time runs until the object lands or has fallen far enough,
                // since float.MaxValue is never reached.
                _gravity._StopT = float.MaxValue;
            }
            _doGravityState = GravityState.Up;
        }
        _newPos = new Vector3();
        _mass = mass;
        _animatorStateHashUp = animatorStateHashUp;
        _animatorStateHashDown = animatorStateHashDown;
        _animatorStateHashOver = animatorStateHashOver;
        // The first tick then measures its time from this call.
        _startTime = unityAI.aiTime;

        return UAiEventState.Update;
    }

    public UAiEventState GravityUpdate(UnityAI unityAI)
    {
        // While the game is paused, a non-UI object does not move and the event stays active;
        // _startTime is not advanced on these ticks.
        if (unityAI._isUI == false && Time.timeScale == 0.0f)
        {
            return UAiEventState.Update;
        }
        float deltaTime = unityAI.aiTime - _startTime;
        _startTime = unityAI.aiTime;
        // When the state machine reports the run is over, the event exits and the offset computed
        // on that last tick is not applied.
        if (GravityUpdate(unityAI, deltaTime) == true)
        {
            return UAiEventState.ExitEvent;
        }
        // Only the change in offset since the last tick is added, so the object moves relative to
        // wherever it is now. Example: offsets y 3.0 then 3.75 add 0.75 to the transform's y.
        float xP = _currentPos.x - _lastPos.x;
        float yP = _currentPos.y - _lastPos.y;
        float zP = _currentPos.z - _lastPos.z;

        _lastPos.x = _currentPos.x;
        _lastPos.y = _currentPos.y;
        _lastPos.z = _currentPos.z;

        _newPos.x = unityAI.transform.position.x + xP;
        _newPos.y = unityAI.transform.position.y + yP;
        _newPos.z = unityAI.transform.position.z + zP;

        unityAI.transform.position = _newPos;
        return UAiEventState.Update;
    }

    /// <summary>
    /// Same as GravityUpdate, but advances the floor-aware state machine, which can stop the fall
    /// at _floorHigh.
    /// </summary>
    public UAiEventState GravityUpdateFloor(UnityAI unityAI)
    {
        if (unityAI._isUI == false && Time.timeScale == 0.0f)
        {
            return UAiEventState.Update;
        }
        float deltaTime = unityAI.aiTime - _startTime;
        _startTime = unityAI.aiTime;
        if (GravityUpdateFloor(unityAI, deltaTime) == true)
        {
            return UAiEventState.ExitEvent;
        }
        float xP = _currentPos.x - _lastPos.x;
        float yP = _currentPos.y - _lastPos.y;
        float zP = _currentPos.z - _lastPos.z;

        _lastPos.x = _currentPos.x;
        _lastPos.y = _currentPos.y;
        _lastPos.z = _currentPos.z;

        _newPos.x = unityAI.transform.position.x + xP;
        _newPos.y = unityAI.transform.position.y + yP;
        _newPos.z = unityAI.transform.position.z + zP;

        unityAI.transform.position = _newPos;
        return UAiEventState.Update;
    }

    /// <summary>
    /// Computes the offset from the start point at scaled time t = _passTime * _Gt. x and z grow
    /// linearly, and y follows Gy·t − mass·t². Example: Gy 10, mass 5, Gt 1 and _passTime 0.5 give
    /// y = 5 − 1.25 = 3.75; the peak is at t = Gy / (2·mass) = 1, with y = 5.
    /// </summary>
    private void LogicPosUpdate()
    {
        float timeT = _passTime * _gravity._Gt;
        _currentPos.x = _gravity._Gx * timeT;
        _currentPos.z = _gravity._Gz * timeT;
        if (_gravity._Gy != 0)
        {
            _currentPos.y = _gravity._Gy * timeT - (_mass * (float)Math.Pow(timeT, 2));
        }
        else
        {
            _currentPos.y = 0;
        }
    }

    /// <summary>
    /// Advances the run by deltaTime and returns true when it has finished; the loop lets one-shot
    /// states chain within a single call.
    /// </summary>
    private bool GravityUpdateFloor(UnityAI unityAI, float deltaTime)
    {
        _passTime += deltaTime;
        // Reaching the stop time ends the run here, before the switch, so the Over animation is
        // not played on this path.
        if (_passTime >= _gravity._StopT)
        {
            _doGravityState = GravityState.Over;
            return true;
        }
        for ( ; ; )
        {
            switch (_doGravityState)
            {
                case GravityState.Up:
                    {
                        if (_animatorStateHashUp != 0)
                        {
                            var animator = unityAI.GetComponent<Animator>();
                            if (animator != null)
                            {
                                animator.Play(_animatorStateHashUp, 0, 0f);
                            }
                        }
                        _doGravityState = GravityState.UpPass;
                    }
                    continue;
                case GravityState.UpPass:
                    {
                        // The rise turns into the fall on the first tick where y drops, either
                        // below the previous offset or below the recorded peak. The first tick
                        // compares against a _lastPos of zero, so a start that goes straight down
                        // enters Down at once.
                        LogicPosUpdate();
                        float delta = _currentPos.y - _lastPos.y;
                        _maxHeight = Math.Max(_currentPos.y, _maxHeight);
                        if (delta < 0 || _currentPos.y < _maxHeight)
                        {
                            _doGravityState = GravityState.Down;
                        }
                    }
                    return false;
                case GravityState.Down:
                    {
                        if (_animatorStateHashDown != 0)
                        {
                            var animator = unityAI.GetComponent<Animator>();
                            if (animator != null)
                            {
                                animator.Play(_animatorStateHashDown, 0, 0f);
                            }
                        }
                        _doGravityState = GravityState.DownPass;
                    }
                    continue;
                case GravityState.DownPass:
                    {
                        // Once the object's world y is at or below _floorHigh, it is snapped to
                        // that height and the run ends immediately, without going through the Over
                        // case.
                        if (unityAI.transform.position.y <= _floorHigh)
                        {
                            unityAI.transform.position = new Vector3(unityAI.transform.position.x, _floorHigh, unityAI.transform.position.z);
                            _doGravityState = GravityState.Over;
                            return true;
                        }
                        else if (unityAI.isOnFloor == false)
                        {
                            LogicPosUpdate();
                            if (_passTime >= _gravity._StopT)
                            {
                                _doGravityState = GravityState.Over;
                                return true;
                            }
                            // Having fallen _declineStop below the peak also ends the run, but
                            // _doGravityState is left at DownPass.
                            if (_maxHeight - _currentPos.y >= _gravity._declineStop)
                            {
                                return true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            // Landing on the floor leads to Over, so the landing animation plays
                            // before the run ends.
                            _doGravityState = GravityState.Over;
                            continue;
                        }
                    }
                case GravityState.Translation:
                    {
                        // A flat move continues until the stop time or until the object is on the
                        // floor; landing ends it without playing the Over animation.
                        if (unityAI.isOnFloor == false)
                        {
                            LogicPosUpdate();
                            if (_passTime >= _gravity._StopT)
                            {
                                _doGravityState = GravityState.Over;
                                return true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            _doGravityState = GravityState.Over;
                                return true;
                        }
                    }
                case GravityState.Over:
                    {
                        if (_animatorStateHashOver != 0)
                        {
                            var animator = unityAI.GetComponent<Animator>();
                            if (animator != null)
                            {
                                animator.Play(_animatorStateHashOver, 0, 0f);
                            }
                        }
                        _doGravityState = GravityState.OverPass;
                        continue;
                    }
                // OverPass, and any other value, means the run is done.
                default:
                    {
                        return true;
                    }
            }
        }
    }

    /// <summary>
    /// Same state machine as GravityUpdateFloor but without the _floorHigh check in DownPass; here
    /// the fall ends only by stop time, fall distance or isOnFloor.
    /// </summary>
    private bool GravityUpdate(UnityAI unityAI, float deltaTime)
    {
        _passTime += deltaTime;
        if (_passTime >= _gravity._StopT)
        {
            _doGravityState = GravityState.Over;
            return true;
        }
        for ( ; ; )
        {
            switch (_doGravityState)
            {
                case GravityState.Up:
                    {
                        if (_animatorStateHashUp != 0)
                        {
                            var animator = unityAI.GetComponent<Animator>();
                            if (animator != null)
                            {
                                animator.Play(_animatorStateHashUp, 0, 0f);
                            }
                        }
                        _doGravityState = GravityState.UpPass;
                    }
                    continue;
                case GravityState.UpPass:
                    {
                        LogicPosUpdate();
                        float delta = _currentPos.y - _lastPos.y;
                        _maxHeight = Math.Max(_currentPos.y, _maxHeight);
                        if (delta < 0 || _currentPos.y < _maxHeight)
                        {
                            _doGravityState = GravityState.Down;
                        }
                    }
                    return false;
                case GravityState.Down:
                    {
                        if (_animatorStateHashDown != 0)
                        {
                            var animator = unityAI.GetComponent<Animator>();
                            if (animator != null)
                            {
                                animator.Play(_animatorStateHashDown, 0, 0f);
                            }
                        }
                        _doGravityState = GravityState.DownPass;
                    }
                    continue;
                case GravityState.DownPass:
                    {
                        if (unityAI.isOnFloor == false)
                        {
                            LogicPosUpdate();
                            if (_passTime >= _gravity._StopT)
                            {
                                _doGravityState = GravityState.Over;
                                return true;
                            }
                            if (_maxHeight - _currentPos.y >= _gravity._declineStop)
                            {
                                return true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            _doGravityState = GravityState.Over;
                            continue;
                        }
                    }
                case GravityState.Translation:
                    {
                        if (unityAI.isOnFloor == false)
                        {
                            LogicPosUpdate();
                            if (_passTime >= _gravity._StopT)
                            {
                                _doGravityState = GravityState.Over;
                                return true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            _doGravityState = GravityState.Over;
                                return true;
                        }
                    }
                case GravityState.Over:
                    {
                        if (_animatorStateHashOver != 0)
                        {
                            var animator = unityAI.GetComponent<Animator>();
                            if (animator != null)
                            {
                                animator.Play(_animatorStateHashOver, 0, 0f);
                            }
                        }
                        _doGravityState = GravityState.OverPass;
                        continue;
                    }
                default:
                    {
                        return true;
                    }
            }
        }
    }
}
