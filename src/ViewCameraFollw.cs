/*
 * Moves the camera after a hero so the hero stays near the middle of the screen. Each Update first
 * advances an eased move toward the current target, then converts the hero's offset position to
 * screen fractions. Leaving the inner box (0.3 to 0.7) starts a new move from the camera's
 * position toward a target beside the hero. Leaving the outer box (0.2 to 0.8) builds up _fixSpeed
 * so that moves finish sooner. Per-side flags and an optional CameraBlockManage stop motion in
 * chosen directions. Nothing moves until a border is crossed, because _runState starts at End.
 */
using UnityEngine;

public class ViewCameraFollw : MonoBehaviour
{
    /// <summary>
    /// Screen fractions for one side: min is the inner edge that starts a move and max is the outer
    /// edge that adds speed, as Awake sets them.
    /// </summary>
    public struct Border
    {
        public float min;
        public float max;
    }

    public Vector3 _offset;
    public Border _leftBorder;
    public Border _rightBorder;
    public Border _topBorder;
    public Border _bottomBorder;
    /// <summary>
    /// Each flag keeps new targets from lying past the camera on that side, so the camera never
    /// moves that way; for example, _disableLeft stops leftward moves and _disableTop stops upward
    /// ones.
    /// </summary>
    public bool _disableLeft;
    public bool _disableRight;
    public bool _disableTop;
    public bool _disableBottom;
    public float _follwTime;

    Vector3 _newPos;

    Vector3 _target;
    Vector2 _lastTarget;
    public enum RunState { End, Update, None };
    RunState _runState;
    Vector3 _orgPos;
    Vector3 _playerOffset;

    /// <summary>
    /// Each is added to the crossed side's min to give the target's distance from the hero. With
    /// the initializer values, left gives 0.3 + 0.2 = 0.5, right 1.5, bottom 1.1 and top 0.9.
    /// </summary>
    public float _leftSideOffset = 0.2f;
    public float _rightSideOffset = 0.8f;
    public float _topSideOffset = 0.2f;
    public float _bottomSideOffset = 0.8f;

    Vector3 _lastPlayerPos;
    float _follwStartTime;
    public GameObject _heroObject;
    /// <summary>
    /// Extra progress added to elapsed time during a move; it grows while the hero is outside the
    /// outer box and decays to zero inside it.
    /// </summary>
    float _fixSpeed;
    /// <summary>
    /// Largest progress reached in the current move, so progress never runs backwards when
    /// _fixSpeed falls.
    /// </summary>
    float _lastSinTime;
    // Use this for initialization
    void Awake()
    {
        _newPos = new Vector3();
        _target = new Vector2();
        _orgPos = new Vector3();
        _playerOffset = new Vector3(0, 0, 0);
        // Overwrites inspector values. Inner x is 0.3 to 0.7 and outer x is 0.2 to 0.8, with the
        // same numbers for bottom and top (screen y grows upwards).
        _leftBorder.min = 0.3f;
        _rightBorder.min = 0.7f;
        _topBorder.min = 0.7f;
        _bottomBorder.min = 0.3f;


        _leftBorder.max = 0.2f;
        _rightBorder.max = 0.8f;
        _topBorder.max = 0.8f;
        _bottomBorder.max = 0.2f;
    }
    void Start()
    {
        _lastPlayerPos = new Vector3(0, 0, 0);
        if (_heroObject != null)
        {
            _lastPlayerPos.x = _heroObject.transform.position.x;
            _lastPlayerPos.y = _heroObject.transform.position.y;
            _lastPlayerPos.z = _heroObject.transform.position.z;
        }
    }
    // Update is called once per frame
    public void Update()
    {
        OnPreRenderUpdateCamera(PassTime());
    }
    public void UpdateMax()
    {
        // A huge elapsed time pushes the current move straight to its target in one call, provided
        // _follwTime is smaller.
        OnPreRenderUpdateCamera(100000);
    }

    public void Rest()
    {
        _runState = RunState.End;
        _target.x = transform.position.x;
        _target.y = transform.position.y;
        _target.z = transform.position.z;
    }

	//move main Camera accordance with the framework
    void OnPreRenderUpdateCamera( float passTime )
    {
        if (_heroObject == null)
            return;
        Camera camera =  GetComponent<Camera>();
        if (camera == null ) return;
        // The move step runs before the border check, so a target set in this frame is first
        // applied in the next frame.
        MinBorderCameraRun( passTime );
        
        _playerOffset.x = _heroObject.transform.position.x + _offset.x;
        _playerOffset.y = _heroObject.transform.position.y + _offset.y;
        _playerOffset.z = _heroObject.transform.position.z + _offset.z;

        Vector3 screePos = camera.WorldToScreenPoint(_playerOffset);

        Vector2 screePercen;
        // 0 is the left or bottom screen edge and 1 the right or top edge; for example, x 480 on a
        // 1920-wide screen gives 0.25.
        screePercen.x = screePos.x / Screen.width;
        screePercen.y = screePos.y / Screen.height;
        UpdateMinBorder(screePercen);
        
        // Outside the outer box the speed-up grows by 0.04 per frame; once the hero is back
        // inside, it falls by 0.02 per frame down to zero.
        if (screePercen.x < _leftBorder.max || screePercen.x > _rightBorder.max ||
            screePercen.y < _bottomBorder.max || screePercen.y > _topBorder.max)
        {
            _fixSpeed += 0.04f;

        }
        else if (_fixSpeed > 0 )
        {
            _fixSpeed = Mathf.Max(0, _fixSpeed - 0.02f);
        }
    }

	//最大区域定义
    void UpdateMaxBorder(Vector2 screePercen)
    {
        bool border = false;
        float moveX = 0;
        float moveY = 0;
        if (screePercen.x <= _leftBorder.max)
        {
            moveX = _heroObject.transform.position.x - _lastPlayerPos.x + _leftSideOffset;
            border = true;
        }
        if (screePercen.x >= _rightBorder.max)
        {
            moveX = _heroObject.transform.position.x - _lastPlayerPos.x + _rightSideOffset;
            border = true;
        }
        if (screePercen.y <= _bottomBorder.max)
        {
            moveY = _heroObject.transform.position.y - _lastPlayerPos.y + _bottomSideOffset;
            border = true;
        }
        if (screePercen.y >= _topBorder.max)
        {
            moveY = _heroObject.transform.position.y - _lastPlayerPos.y + _topSideOffset;
            border = true;
        }
        if (border == true)
        {
            transform.Translate(moveX, moveY, 0);
        }
    }
	//最小区域定义
    void UpdateMinBorder(Vector2 screePercen)
    {
        bool border = false;

        Vector2 pos = new Vector2();
        // An axis whose inner edge is not crossed keeps pos at 0, so the target lines up with the
        // hero on that axis. Example: a hero at x 0.25 crosses the left edge, and the target x
        // becomes the hero's offset x plus 0.5.
        if (screePercen.x <= _leftBorder.min)
        {
            pos.x = _leftBorder.min + _leftSideOffset;
            border = true;
        }
        if (screePercen.x >= _rightBorder.min)
        {
            pos.x = _rightBorder.min + _rightSideOffset;
            border = true;
        }
        if (screePercen.y <= _bottomBorder.min)
        {
            pos.y = _bottomBorder.min + _bottomSideOffset;
            border = true;
        }
        if (screePercen.y >= _topBorder.min)
        {
            pos.y = _topBorder.min + _topSideOffset;
            border = true;
        }
        if (border == true)
        {
            // Each frame the hero stays outside the inner box restarts the move from the camera's
            // current position, with a fresh start time and fresh progress.
            _orgPos.x = transform.position.x;
            _orgPos.y = transform.position.y;
            _orgPos.z = transform.position.z;
            
            _target.x = _playerOffset.x + pos.x;
            _target.y = _playerOffset.y + pos.y;
            if (_disableLeft)
            {
                if (transform.position.x > _target.x)
                {
                    _target.x = transform.position.x;
                }
            }
            if (_disableRight)
            {
                if (transform.position.x < _target.x)
                {
                    _target.x = transform.position.x;
                }
            }
            if (_disableTop)
            {
                if (transform.position.y < _target.y)
                {
                    _target.y = transform.position.y;
                }
            }
            if (_disableBottom)
            {
                if (transform.position.y > _target.y)
                {
                    _target.y = transform.position.y;
                }
            }

            if (_follwTime == 0)
                _follwTime = float.MinValue;
            _lastTarget.x = _target.x;
            _lastTarget.y = _target.y;
            _lastSinTime = 0;
            _follwStartTime = Time.realtimeSinceStartup;
            _runState = RunState.Update;
        }
    }
    float PassTime()
    {
        return Time.realtimeSinceStartup - _follwStartTime;
    }
    //最小区域支持camera进行位移
    void MinBorderCameraRun( float passTime )
    {
        switch (_runState)
        {
            case RunState.End: break;
            case RunState.Update:
                {
                    // Progress is elapsed time plus speed-up, and never drops below the previous
                    // frame's value.
                    _lastSinTime = Mathf.Max(_lastSinTime, _fixSpeed + passTime);
                    // Clamped to 1 and mapped onto a quarter sine wave for an ease-out. With
                    // _follwTime 1 and progress 0.5, sin(0.785) is about 0.71, so the camera sits
                    // 71% of the way from its start to the target.
                    double val = Mathf.Min(_follwTime, _lastSinTime) / _follwTime;
                    val *= System.Math.PI / 2;
                    double sinVal = System.Math.Sin(val);

                    _newPos.x = _orgPos.x + (_target.x - _orgPos.x) * (float)sinVal;
                    _newPos.y = _orgPos.y + (_target.y - _orgPos.y) * (float)sinVal;
                    _newPos.z = transform.position.z;

                    // On an axis moving toward a side that the block manager reports as blocked,
                    // the camera stays where it is, while the other axis still moves.
                    CameraBlockManage camerBlock = GetComponent<CameraBlockManage>();
                    if (camerBlock != null)
                    {
                        if (transform.position.x > _newPos.x )
                        {
                            if( camerBlock.TestBlock(CameraBlockManage.BlockDir.Left))
                            {
                                _newPos.x = transform.position.x;
                            }
                        }
                        if( transform.position.x < _newPos.x )
                        {
                            if (camerBlock.TestBlock(CameraBlockManage.BlockDir.Right))
                            {
                                _newPos.x = transform.position.x;
                            }
                        }

                        if (transform.position.y > _newPos.y)
                        {
                            if (camerBlock.TestBlock(CameraBlockManage.BlockDir.Down))
                            {
                                _newPos.y = transform.position.y;
                            }
                        }
                        if (transform.position.y < _newPos.y)
                        {
                            if (camerBlock.TestBlock(CameraBlockManage.BlockDir.Up))
                            {
                                _newPos.y = transform.position.y;
                            }
                        }

                    }

                    transform.position = _newPos;

                    // val reaches π/2 exactly when progress hits _follwTime, which ends the move.
                    if (val >= System.Math.PI / 2)
                    {
                        _runState = RunState.End;
                    }
                     
                } break;
            case RunState.None: break;
        }

    }
}
