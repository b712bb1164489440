/*
 * Polls gamepad buttons and stick or pad directions through the PlayerInput.InputManage singleton,
 * queues the resulting InputControlService codes in three newest-first lists, and later forwards
 * them to InputControlService.UpdateInput. Callers fill the lists through InputUpdateDown and
 * InputUpdateUp, and InputHandle drains them. InputHandle is gated by allowHandle, which
 * FixedUpdate reopens, so it dispatches at most once per physics step; while time is paused,
 * Update reopens the gate instead. Per-button flags pair each release with an earlier press. The
 * PlayerInput namespace adds binding sources that keep only one sign of an analog axis, plus
 * action sets that map InControl controls to named actions and answer press and release queries by
 * InType.
 */
using System.Collections.Generic;
using UnityEngine;
using PlayerInput;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class InputAi : UnityAI
{
    #region 外部接口属性

    #region 输入相关属性
    /// <summary>
    /// When true, InputHandleUpdate empties every cache and returns instead of dispatching, so
    /// queued input is dropped rather than delayed.
    /// </summary>
    static bool s_disable = false;
    public static bool disable
    {
        get { return InputAi.s_disable; }
        set { s_disable = value; }
    }
    #endregion

    /// <summary>
    /// Awake sets this to the most recently awakened instance. ResShowTouch works only through it.
    /// </summary>
    static InputAi s_InputAi = null;
    public static InputAi currentInputAI
    {
        get { return s_InputAi; }
    }
    static bool s_joystickVibrate;
    public static bool JoystickVibrate
    {
        get { return s_joystickVibrate; }
        set { s_joystickVibrate = value; }
    }

    #endregion

    #region 发送输入相关属性
    /// <summary>
    /// Each cache keeps its newest code at index 0 and holds each code at most once, because every
    /// insertion first removes the older copy. InputHandleUpdate drains the lists front to back, so
    /// the newest code is sent first.
    /// </summary>
    List<InputControlService.InputCode> _directionKeyCache = null;//指向盘输入信息队列
    /// <summary>
    /// Holds press codes, and X stays here while held (see InputHandleUpdate).
    /// </summary>
    List<InputControlService.InputCode> _keyCacheDown = null;//按键输入信息队列
    /// <summary>
    /// Holds release codes and also the directional pulse codes, so both are dispatched after the
    /// presses.
    /// </summary>
    List<InputControlService.InputCode> _keyCacheUp = null;//按键输入信息队列

    #endregion

    #region 输入监听状态缓存信息

    /// <summary>
    /// True means the button is armed for a press. A detected press sets it false, and the release
    /// is only checked while it is false, where it sets it back to true. This way a release is
    /// never queued without an earlier press.
    /// </summary>
    bool _button_A = true;
    bool _button_B = true;
    bool _button_X = true;
    bool _button_Y = true;
    bool _button_L = true;
    bool _button_R = true;
    bool _button_Start = true;
    bool _button_Back = true;
    
    #endregion

    #region 初始化相关接口
    public bool _enableTouch = false;
    PlayerInput.InputManage _inputManage;
    /// <summary>
    /// Static, so only the first InputAi to wake loads and instantiates the prefab, not later
    /// instances or scene reloads.
    /// </summary>
    static bool _loadInputMessager = false;
    /// <summary>
    /// Sets up the caches, registers this as the current instance, instantiates the prefab once,
    /// and caches the InputManage singleton before the base AiAwake runs. The monitors return early
    /// if _inputManage is null.
    /// </summary>
    void Awake()
    {
        IsUI = true;
        _directionKeyCache = new List<InputControlService.InputCode>();
        _keyCacheDown = new List<InputControlService.InputCode>();
        s_InputAi = this;
        _keyCacheUp = new List<InputControlService.InputCode>();
        if (!(_loadInputMessager))
        {
            _loadInputMessager = true;
            var objab = Resources.Load("android/AndroidInControl", typeof(GameObject));
            GameObject.Instantiate(objab);
        }
        _inputManage = PlayerInput.InputManage.Singleton;
        AiAwake();
    }
    /// <summary>
    /// Rebuilds the InputManage singleton and re-fetches it, so the current instance does not keep
    /// polling the old one. It does nothing if no InputAi has woken yet.
    /// </summary>
    public static void ResShowTouch()
    {
        if (s_InputAi != null)
        {
            PlayerInput.InputManage.RestSingleton();
            s_InputAi._inputManage = PlayerInput.InputManage.Singleton;
        }
    }
    void Start()
    {
        AiStart();
    }

    /// <summary>
    /// Forwards both motor strengths to the device reached through the joystick action set's Start
    /// action. It does nothing while the joystick action set is null.
    /// </summary>
    public void Vibrate(float leftMotor, float rightMotor)
    {
        if (_inputManage._joystickInput != null)
        {
            _inputManage._joystickInput.Start.Device.Vibrate(leftMotor, rightMotor);
        }
    }

    /// <summary>
    /// Uses the same device path as Vibrate and likewise does nothing without a joystick action
    /// set.
    /// </summary>
    public void StopVibrate()
    {
        if (_inputManage._joystickInput != null)
        {
            _inputManage._joystickInput.Start.Device.StopVibration();
        }
    }
    #endregion

    #region 获取指定监听的输入


    /// <summary>
    /// Checks each of the eight buttons for a press this frame, but only while its flag is armed,
    /// so holding a button queues it once. A press disarms the button and moves its code to the
    /// front of _keyCacheDown. For example, with the cache at [A, B], pressing B again after its
    /// release gives [B, A].
    /// </summary>
    void InputMonitorDown()
    {
        if (_inputManage == null)
            return;

        if (_button_A)
            if (_inputManage.GetButtonDown(PlayerInput.InType.ButtonA))
            {
                _button_A = false;
                // Skips the work if the code is already at the front. Otherwise Remove drops any
                // older copy so the code ends up only once, at index 0.
                if (_keyCacheDown.Count == 0 || _keyCacheDown[0] != InputControlService.InputCode.A)
                {
                    _keyCacheDown.Remove(InputControlService.InputCode.A);
                    _keyCacheDown.Insert(0, InputControlService.InputCode.A);
                }
            }

        if (_button_B)
            if (_inputManage.GetButtonDown(PlayerInput.InType.ButtonB))
            {
                _button_B = false;
                if (_keyCacheDown.Count == 0 || _keyCacheDown[0] != InputControlService.InputCode.B)
                {
                    _keyCacheDown.Remove(InputControlService.InputCode.B);
                    _keyCacheDown.Insert(0, InputControlService.InputCode.B);
                }
            }

        if (_button_X)
            if (_inputManage.GetButtonDown(PlayerInput.InType.ButtonX))
            {
                _button_X = false;
                if (_keyCacheDown.Count == 0 || _keyCacheDown[0] != InputControlService.InputCode.X)
                {
                    _keyCacheDown.Remove(InputControlService.InputCode.X);
                    _keyCacheDown.Insert(0, InputControlService.InputCode.X);
                }
            }

        if (_button_Y)
            if (_inputManage.GetButtonDown(PlayerInput.InType.ButtonY))
            {
                _button_Y = false;
                if (_keyCacheDown.Count == 0 || _keyCacheDown[0] != InputControlService.InputCode.Y)
                {
                    _keyCacheDown.Remove(InputControlService.InputCode.Y);
                    _keyCacheDown.Insert(0, InputControlService.InputCode.Y);
                }
            }

        if (_button_L)
            if (_inputManage.GetButtonDown(PlayerInput.InType.ButtonL))
            {
                _button_L = false;
                if (_keyCacheDown.Count == 0 || _keyCacheDown[0] != InputControlService.InputCode.L)
                {
                    _keyCacheDown.Remove(InputControlService.InputCode.L);
                    _keyCacheDown.Insert(0, InputControlService.InputCode.L);
                }
            }

        if (_button_R)
            if (_inputManage.GetButtonDown(PlayerInput.InType.ButtonR))
            {
                _button_R = false;
                if (_keyCacheDown.Count == 0 || _keyCacheDown[0] != InputControlService.InputCode.R)
                {
                    _keyCacheDown.Remove(InputControlService.InputCode.R);
                    _keyCacheDown.Insert(0, InputControlService.InputCode.R);
                }
            }

        if (_button_Start)
            if (_inputManage.GetButtonDown(PlayerInput.InType.Start))
            {
                _button_Start = false;
                if (_keyCacheDown.Count == 0 || _keyCacheDown[0] != InputControlService.InputCode.Start)
                {
                    _keyCacheDown.Remove(InputControlService.InputCode.Start);
                    _keyCacheDown.Insert(0, InputControlService.InputCode.Start);
                }
            }

        if (_button_Back)
            if (_inputManage.GetButtonDown(PlayerInput.InType.Back))
            {
                _button_Back = false;
                if (_keyCacheDown.Count == 0 || _keyCacheDown[0] != InputControlService.InputCode.Back)
                {
                    _keyCacheDown.Remove(InputControlService.InputCode.Back);
                    _keyCacheDown.Insert(0, InputControlService.InputCode.Back);
                }
            }
    }

    /// <summary>
    /// Held directions go into _directionKeyCache each call, and single-step pulses go into
    /// _keyCacheUp. flag records whether Left or Right was held; Up and Down do not set it.
    /// </summary>
    void InputMonitorDirectionDown()
    {
        if (_inputManage == null)
            return;
        bool flag = false;
        // Returns before any marker is queued, so neither None nor NoLeftAndRight is sent for this
        // call.
        if (UAiTouchEnbale.disableTouchInput)
            return;
        if (PlayerInput.InputManage.PushAxisRawDirLeft())
        {
            flag = true;
            if (_directionKeyCache.Count == 0 || _directionKeyCache[0] != InputControlService.InputCode.Left)
            {
                _directionKeyCache.Remove(InputControlService.InputCode.Left);
                _directionKeyCache.Insert(0, InputControlService.InputCode.Left);
            }
        }
        if (PlayerInput.InputManage.PushAxisRawDirRight())
        {
            flag = true;
            if (_directionKeyCache.Count == 0 || _directionKeyCache[0] != InputControlService.InputCode.Right)
            {
                _directionKeyCache.Remove(InputControlService.InputCode.Right);
                _directionKeyCache.Insert(0, InputControlService.InputCode.Right);
            }
        }
        if (PlayerInput.InputManage.PushAxisRawDirUp())
        {
            if (_directionKeyCache.Count == 0 || _directionKeyCache[0] != InputControlService.InputCode.Up)
            {
                _directionKeyCache.Remove(InputControlService.InputCode.Up);
                _directionKeyCache.Insert(0, InputControlService.InputCode.Up);
            }
        }
        if (PlayerInput.InputManage.PushAxisRawDirDown())
        {
            if (_directionKeyCache.Count == 0 || _directionKeyCache[0] != InputControlService.InputCode.Down)
            {
                _directionKeyCache.Remove(InputControlService.InputCode.Down);
                _directionKeyCache.Insert(0, InputControlService.InputCode.Down);
            }
        }

        // Pulse codes share the release queue, so InputHandleUpdate sends them after the held
        // directions and presses.
        if (PlayerInput.InputManage.PulseAxisRawDirUp())
        {
            if (_keyCacheUp.Count == 0 || _keyCacheUp[0] != InputControlService.InputCode.PulseUp)
            {
                _keyCacheUp.Remove(InputControlService.InputCode.PulseUp);
                _keyCacheUp.Insert(0, InputControlService.InputCode.PulseUp);
            }
        }
        if (PlayerInput.InputManage.PulseAxisRawDirDown())
        {
            if (_keyCacheUp.Count == 0 || _keyCacheUp[0] != InputControlService.InputCode.PulseDown)
            {
                _keyCacheUp.Remove(InputControlService.InputCode.PulseDown);
                _keyCacheUp.Insert(0, InputControlService.InputCode.PulseDown);
            }
        }
        if (PlayerInput.InputManage.PulseAxisRawDirLeft())
        {
            if (_keyCacheUp.Count == 0 || _keyCacheUp[0] != InputControlService.InputCode.PulseLeft)
            {
                _keyCacheUp.Remove(InputControlService.InputCode.PulseLeft);
                _keyCacheUp.Insert(0, InputControlService.InputCode.PulseLeft);
            }
        }
        if (PlayerInput.InputManage.PulseAxisRawDirRight())
        {
            if (_keyCacheUp.Count == 0 || _keyCacheUp[0] != InputControlService.InputCode.PulseRight)
            {
                _keyCacheUp.Remove(InputControlService.InputCode.PulseRight);
                _keyCacheUp.Insert(0, InputControlService.InputCode.PulseRight);
            }
        }

        // None is queued only when nothing is waiting in the direction cache at all, including
        // codes left from earlier undrained calls. With no direction held, the cache ends as
        // [NoLeftAndRight, None]. With only Up held, it ends as [NoLeftAndRight, Up]. With Left
        // held, it stays [Left].
        if (_directionKeyCache.Count == 0)
        {
            if (_directionKeyCache.Count == 0 || _directionKeyCache[0] != InputControlService.InputCode.None)
            {
                _directionKeyCache.Remove(InputControlService.InputCode.None);
                _directionKeyCache.Insert(0, InputControlService.InputCode.None);
            }
        }

        // Whenever neither Left nor Right was held, this marker goes to the front, so it is
        // dispatched before any Up or Down code queued in the same call.
        if (!flag)
        {
            if (_directionKeyCache.Count == 0 || _directionKeyCache[0] != InputControlService.InputCode.NoLeftAndRight)
            {
                _directionKeyCache.Remove(InputControlService.InputCode.NoLeftAndRight);
                _directionKeyCache.Insert(0, InputControlService.InputCode.NoLeftAndRight);
            }
        }
    }

    /// <summary>
    /// Mirrors InputMonitorDown: each disarmed button is checked for release, re-armed, and its
    /// release code moved to the front of _keyCacheUp. X, R, Start and Back also drop their pending
    /// press code from _keyCacheDown.
    /// </summary>
    void InputMonitorUp()
    {
        if (_inputManage == null)
            return;
        if (UAiTouchEnbale.disableTouchInput)
            return;

        if (_button_A == false)
            if (_inputManage.GetButtonUp(PlayerInput.InType.ButtonA))
            {
                _button_A = true;
                if (_keyCacheUp.Count == 0 || _keyCacheUp[0] != InputControlService.InputCode.A_Up)
                {
                    _keyCacheUp.Remove(InputControlService.InputCode.A_Up);
                    _keyCacheUp.Insert(0, InputControlService.InputCode.A_Up);
                }
            }

        if (_button_B == false)
            if (_inputManage.GetButtonUp(PlayerInput.InType.ButtonB))
            {
                _button_B = true;
                if (_keyCacheUp.Count == 0 || _keyCacheUp[0] != InputControlService.InputCode.B_Up)
                {
                    _keyCacheUp.Remove(InputControlService.InputCode.B_Up);
                    _keyCacheUp.Insert(0, InputControlService.InputCode.B_Up);
                }
            }

        if (_button_X == false)
            if (_inputManage.GetButtonUp(PlayerInput.InType.ButtonX))
            {
                // InputHandleUpdate re-appends X to _keyCacheDown after every drain, so X is sent
                // on each handling pass while held. The Remove below is what ends that repetition.
                _button_X = true;

                //跳跃键特殊处理，UP时清除最近DOWN,解决跳跃停滞问题
                _keyCacheDown.Remove(InputControlService.InputCode.X);

                if (_keyCacheUp.Count == 0 || _keyCacheUp[0] != InputControlService.InputCode.X_Up)
                {
                    _keyCacheUp.Remove(InputControlService.InputCode.X_Up);
                    _keyCacheUp.Insert(0, InputControlService.InputCode.X_Up);
                }
            }

        if (_button_Y == false)
            if (_inputManage.GetButtonUp(PlayerInput.InType.ButtonY))
            {
                _button_Y = true;
                if (_keyCacheUp.Count == 0 || _keyCacheUp[0] != InputControlService.InputCode.Y_Up)
                {
                    _keyCacheUp.Remove(InputControlService.InputCode.Y_Up);
                    _keyCacheUp.Insert(0, InputControlService.InputCode.Y_Up);
                }
            }

        if (_button_L == false)
            if (_inputManage.GetButtonUp(PlayerInput.InType.ButtonL))
            {
                _button_L = true;
                if (_keyCacheUp.Count == 0 || _keyCacheUp[0] != InputControlService.InputCode.L_Up)
                {
                    _keyCacheUp.Remove(InputControlService.InputCode.L_Up);
                    _keyCacheUp.Insert(0, InputControlService.InputCode.L_Up);
                }
            }

        if (_button_R == false)
            if (_inputManage.GetButtonUp(PlayerInput.InType.ButtonR))
            {
                _button_R = true;

                //使用R键特殊处理，UP时清除最近DOWN,解决例如瞄准卡死问题
                _keyCacheDown.Remove(InputControlService.InputCode.R);

                if (_keyCacheUp.Count == 0 || _keyCacheUp[0] != InputControlService.InputCode.R_Up)
                {
                    _keyCacheUp.Remove(InputControlService.InputCode.R_Up);
                    _keyCacheUp.Insert(0, InputControlService.InputCode.R_Up);
                }
            }

        if (_button_Start == false)
            if (_inputManage.GetButtonUp(PlayerInput.InType.Start))
            {
                _button_Start = true;

                //Start键特殊处理，UP时清除最近DOWN
                _keyCacheDown.Remove(InputControlService.InputCode.Start);

                if (_keyCacheUp.Count == 0 || _keyCacheUp[0] != InputControlService.InputCode.Start_Up)
                {
                    _keyCacheUp.Remove(InputControlService.InputCode.Start_Up);
                    _keyCacheUp.Insert(0, InputControlService.InputCode.Start_Up);
                }
            }

        if (_button_Back == false)
            if (_inputManage.GetButtonUp(PlayerInput.InType.Back))
            {
                _button_Back = true;

                //Back键特殊处理，UP时清除最近DOWN
                _keyCacheDown.Remove(InputControlService.InputCode.Back);

                if (_keyCacheUp.Count == 0 || _keyCacheUp[0] != InputControlService.InputCode.Back_Up)
                {
                    _keyCacheUp.Remove(InputControlService.InputCode.Back_Up);
                    _keyCacheUp.Insert(0, InputControlService.InputCode.Back_Up);
                }
            }
    }
    #endregion

    #region 处理输入信息
    /// <summary>
    /// Drains the direction cache first, then the press cache, then the release cache. Each code is
    /// sent to UpdateInput before it is removed. Because releases come last, a press and release
    /// caught in the same interval reach the service press-first.
    /// </summary>
    void InputHandleUpdate()
    {
        if (disable == true)
        {
            ClearInputCache();
            return;
        }

        // ClearInputCache and ClearDownInput are public and empty these lists. If handling a code
        // emptied the list, the Count check ends the loop instead of calling RemoveAt on an empty
        // list.
        while (_directionKeyCache.Count > 0)
        {
            InputControlService.UpdateInput(_directionKeyCache[0]);
            if (_directionKeyCache.Count == 0)
                break;
            _directionKeyCache.RemoveAt(0);
        }

        // Records whether X was sent so it can be appended again after the drain. Trace: X
        // pressed, the pass sends X, and the list ends as [X]. The next pass sends X again. The
        // release in InputMonitorUp removes it.
        bool isPressX = false;
        while (_keyCacheDown.Count > 0)
        {
            if (_keyCacheDown[0] == InputControlService.InputCode.X)
                isPressX = true;
            InputControlService.UpdateInput(_keyCacheDown[0]);
            if (_keyCacheDown.Count == 0)
                break;
            _keyCacheDown.RemoveAt(0);
        }
        if (isPressX)
            _keyCacheDown.Add(InputControlService.InputCode.X);

        while (_keyCacheUp.Count > 0)
        {
            InputControlService.UpdateInput(_keyCacheUp[0]);
            if (_keyCacheUp.Count == 0)
                break;
            _keyCacheUp.RemoveAt(0);
        }
    }
    #endregion

    /// <summary>
    /// Sends one code straight to the service, bypassing the caches, the allowHandle gate and the
    /// disable switch.
    /// </summary>
    public void SendInput(InputControlService.InputCode inputCode)
    {
        InputControlService.UpdateInput(inputCode);
    }

    #region 清空缓存相关的接口
    /// <summary>
    /// Empties all three queues and re-arms the listed button flags, so the next press of those
    /// buttons registers even if their release was never seen.
    /// </summary>
    public void ClearInputCache()
    {
        _keyCacheDown.Clear();
        _keyCacheUp.Clear();
        _directionKeyCache.Clear();

        _button_A = true;
        _button_B = true;
        _button_X = true;
        _button_Y = true;
        _button_Start = true;
        _button_Back = true;
    }
    /// <summary>
    /// Empties only the press queue. The button flags are untouched, so a button that is still
    /// disarmed must be released before its next press registers.
    /// </summary>
    public void ClearDownInput()
    {
        _keyCacheDown.Clear();
    }

    #endregion
    public void StopGameClear()
    {
    }

    #region Update相关接口
    /// <summary>
    /// Runs the base fixed-step logic, then reopens the gate so the next InputHandle call may
    /// dispatch.
    /// </summary>
    void FixedUpdate()
    {
        AiFixedUpdate();
        allowHandle = true;
    }
    bool allowHandle = true;
    /// <summary>
    /// Unity does not call FixedUpdate while timeScale is 0, so Update reopens the gate every frame
    /// during a pause to keep input flowing.
    /// </summary>
    void Update()
    {
        if (Time.timeScale == 0)
        {
            allowHandle = true;
        }
    }

    /// <summary>
    /// Runs the press monitor before the direction monitor. Each writes its own caches, except that
    /// pulses share _keyCacheUp with the releases.
    /// </summary>
    public void InputUpdateDown()
    {
        InputMonitorDown();
        InputMonitorDirectionDown();
    }
    public void InputUpdateUp()
    {
        InputMonitorUp();
    }
    /// <summary>
    /// Dispatches at most once per gate opening. If InputHandle is called twice between two
    /// FixedUpdate calls, the second call does nothing and the codes stay queued for the next step.
    /// </summary>
    public void InputHandle()
    {
        if (allowHandle)
        {
            InputHandleUpdate();
            allowHandle = false;
        }
    }
    #endregion 
}

namespace PlayerInput
{
    /// <summary>
    /// Passes through only non-negative readings of its control and returns 0 for negative ones or
    /// a null device. For example, -0.7 gives 0 and 0.4 gives 0.4.
    /// </summary>
    public class ADeviceBindingSource : InControl.DeviceBindingSource
    {
        public ADeviceBindingSource(InControl.InputControlType control)
        {
            Control = control;
        }

        public override float GetValue(InControl.InputDevice inputDevice)
        {
            if (inputDevice == null)
            {
                return 0f;
            }
            if (inputDevice.GetControl(Control).Value < 0f)
                return 0f;
            return inputDevice.GetControl(Control).Value;
        }
    }

    /// <summary>
    /// The mirror of ADeviceBindingSource: it keeps negative readings unchanged and returns 0 for
    /// positive ones or a null device. For example, -0.7 gives -0.7 and 0.4 gives 0.
    /// </summary>
    public class DDeviceBindingSource : InControl.DeviceBindingSource
    {
        public DDeviceBindingSource(InControl.InputControlType control)
        {
            Control = control;
        }

        public override float GetValue(InControl.InputDevice inputDevice)
        {
            if (inputDevice == null)
            {
                return 0f;
            }
            if (inputDevice.GetControl(Control).Value > 0f)
                return 0f;
            return inputDevice.GetControl(Control).Value;
        }
    }

    /// <summary>
    /// Creates the twelve named actions and combines the four direction actions into Move. They are
    /// passed as negative X, positive X, negative Y and positive Y.
    /// </summary>
    public class JoystickInput : InputBase
    {
        public JoystickInput()
        {
            ButtonA = CreatePlayerAction("Button A");
            ButtonB = CreatePlayerAction("Button B");
            ButtonX = CreatePlayerAction("Button X");
            ButtonY = CreatePlayerAction("Button Y");
            ButtonL = CreatePlayerAction("Button L");
            ButtonR = CreatePlayerAction("Button R");
            Back = CreatePlayerAction("Back");
            Start = CreatePlayerAction("Start");

            Left = CreatePlayerAction("Move Left");
            Right = CreatePlayerAction("Move Right");
            Up = CreatePlayerAction("Move Up");
            Down = CreatePlayerAction("Move Down");

            Move = CreateTwoAxisPlayerAction(Left, Right, Down, Up);
        }

        /// <summary>
        /// Builds a set where each action has several bindings, so any bound control, such as a
        /// face button, a numbered button or a platform-specific menu button, drives the same
        /// action.
        /// </summary>
        public static JoystickInput CreateWithDefaultBindings()
        {
            var playerActions = new JoystickInput();

            playerActions.ButtonA.AddDefaultBinding(InControl.InputControlType.Action1);
            playerActions.ButtonB.AddDefaultBinding(InControl.InputControlType.Action2);
            playerActions.ButtonX.AddDefaultBinding(InControl.InputControlType.Action3);
            playerActions.ButtonY.AddDefaultBinding(InControl.InputControlType.Action4);
            playerActions.ButtonL.AddDefaultBinding(InControl.InputControlType.LeftBumper);
            playerActions.ButtonR.AddDefaultBinding(InControl.InputControlType.RightBumper);
            playerActions.ButtonA.AddDefaultBinding(InControl.InputControlType.Button0);
            playerActions.ButtonB.AddDefaultBinding(InControl.InputControlType.Button1);
            playerActions.ButtonX.AddDefaultBinding(InControl.InputControlType.Button2);
            playerActions.ButtonY.AddDefaultBinding(InControl.InputControlType.Button3);
            playerActions.ButtonL.AddDefaultBinding(InControl.InputControlType.Button4);
            playerActions.ButtonR.AddDefaultBinding(InControl.InputControlType.Button5);
            playerActions.Back.AddDefaultBinding(InControl.InputControlType.Button6);
            playerActions.Start.AddDefaultBinding(InControl.InputControlType.Button11);

            playerActions.Back.AddDefaultBinding(InControl.InputControlType.Back);
            playerActions.Start.AddDefaultBinding(InControl.InputControlType.Start);

            playerActions.Back.AddDefaultBinding(InControl.InputControlType.View);
            playerActions.Start.AddDefaultBinding(InControl.InputControlType.Menu);

            playerActions.Back.AddDefaultBinding(InControl.InputControlType.Share);
            playerActions.Start.AddDefaultBinding(InControl.InputControlType.Options);

            playerActions.Left.AddDefaultBinding(InControl.InputControlType.LeftStickLeft);
            playerActions.Right.AddDefaultBinding(InControl.InputControlType.LeftStickRight);
            playerActions.Up.AddDefaultBinding(InControl.InputControlType.LeftStickUp);
            playerActions.Down.AddDefaultBinding(InControl.InputControlType.LeftStickDown);

            playerActions.Left.AddDefaultBinding(InControl.InputControlType.DPadLeft);
            playerActions.Right.AddDefaultBinding(InControl.InputControlType.DPadRight);
            playerActions.Up.AddDefaultBinding(InControl.InputControlType.DPadUp);
            playerActions.Down.AddDefaultBinding(InControl.InputControlType.DPadDown);

            // These bindings split one raw analog axis by sign between opposite directions.
            // Negative Analog0 drives Left and positive drives Right. Negative Analog1 drives Up
            // and positive drives Down, while Analog5 is the reverse, with positive driving Up.
            // They use AddBinding rather than AddDefaultBinding.
            playerActions.Left.AddBinding(new DDeviceBindingSource(InControl.InputControlType.Analog0));
            playerActions.Right.AddBinding(new ADeviceBindingSource(InControl.InputControlType.Analog0));
            playerActions.Up.AddBinding(new DDeviceBindingSource(InControl.InputControlType.Analog1));
            playerActions.Down.AddBinding(new ADeviceBindingSource(InControl.InputControlType.Analog1));

            playerActions.Left.AddBinding(new DDeviceBindingSource(InControl.InputControlType.Analog4));
            playerActions.Right.AddBinding(new ADeviceBindingSource(InControl.InputControlType.Analog4));
            playerActions.Up.AddBinding(new ADeviceBindingSource(InControl.InputControlType.Analog5));
            playerActions.Down.AddBinding(new DDeviceBindingSource(InControl.InputControlType.Analog5));

            playerActions.Right.AddDefaultBinding(InControl.InputControlType.LeftStickRight);
            playerActions.Up.AddDefaultBinding(InControl.InputControlType.LeftStickUp);
            playerActions.Down.AddDefaultBinding(InControl.InputControlType.LeftStickDown);

            playerActions.Left.AddDefaultBinding(InControl.InputControlType.DPadLeft);
            playerActions.Right.AddDefaultBinding(InControl.InputControlType.DPadRight);
            playerActions.Up.AddDefaultBinding(InControl.InputControlType.DPadUp);
            playerActions.Down.AddDefaultBinding(InControl.InputControlType.DPadDown);

            // The found-binding callback returns false for every candidate, which declines it, so
            // listening for a rebind adds no binding. The added and rejected callbacks only write
            // to the log.
            playerActions.ListenOptions.IncludeUnknownControllers = true;
            playerActions.ListenOptions.MaxAllowedBindings = 4;
            playerActions.ListenOptions.OnBindingFound = (action, binding) =>
            {
                return false;
            };
            playerActions.ListenOptions.OnBindingAdded += (action, binding) =>
            {
                UnityEngine.Debug.Log("Binding added... " + binding.DeviceName + ": " + binding.Name);
            };
            playerActions.ListenOptions.OnBindingRejected += (action, binding, reason) =>
            {
                UnityEngine.Debug.Log("Binding rejected... " + reason);
            };
            return playerActions;
        }
    }

    /// <summary>
    /// Holds the button and direction actions plus the Move two-axis action, and maps InType values
    /// onto them for lookup and press or release queries.
    /// </summary>
    public class InputBase : InControl.PlayerActionSet
    {
        public InControl.PlayerAction ButtonA;
        public InControl.PlayerAction ButtonB;
        public InControl.PlayerAction ButtonX;
        public InControl.PlayerAction ButtonY;

        public InControl.PlayerAction Left;
        public InControl.PlayerAction Right;
        public InControl.PlayerAction Up;
        public InControl.PlayerAction Down;
        public InControl.PlayerAction Back;
        public InControl.PlayerAction Start;
        public InControl.PlayerAction ButtonL;
        public InControl.PlayerAction ButtonR;
        public InControl.PlayerTwoAxisAction Move;

        /// <summary>
        /// Returns null for any InType not among the twelve listed cases, so callers must check
        /// before use.
        /// </summary>
        public InControl.PlayerAction GetPlayerAction(InType inType)
        {
            switch (inType)
            {
                case InType.ButtonA:
                    return ButtonA;
                case InType.ButtonB:
                    return ButtonB;
                case InType.ButtonX:
                    return ButtonX;
                case InType.ButtonY:
                    return ButtonY;
                case InType.Start:
                    return Start;
                case InType.Back:
                    return Back;
                case InType.Up:
                    return Up;
                case InType.Down:
                    return Down;
                case InType.Left:
                    return Left;
                case InType.Right:
                    return Right;
                case InType.ButtonL:
                    return ButtonL;
                case InType.ButtonR:
                    return ButtonR;
            }
            return null;
        }

        /// <summary>
        /// Answers only for the eight button types and reports a press edge through WasPressed.
        /// Direction types and any other value fall through to false.
        /// </summary>
        public bool GetButtonDown(InType inType)
        {
            switch (inType)
            {
                case InType.ButtonA:
                    if (ButtonA.WasPressed)
                        return true;
                    break;
                case InType.ButtonB:
                    if (ButtonB.WasPressed)
                        return true;
                    break;
                case InType.ButtonX:
                    if (ButtonX.WasPressed)
                        return true;
                    break;
                case InType.ButtonY:
                    if (ButtonY.WasPressed)
                        return true;
                    break;
                case InType.ButtonL:
                    if (ButtonL.WasPressed)
                        return true;
                    break;
                case InType.ButtonR:
                    if (ButtonR.WasPressed)
                        return true;
                    break;
                case InType.Start:
                    if (Start.WasPressed)
                        return true;
                    break;
                case InType.Back:
                    if (Back.WasPressed)
                        return true;
                    break;
            }
			return false;
        }

        /// <summary>
        /// Same eight cases as GetButtonDown, using the release edge WasReleased. Every other type
        /// returns false.
        /// </summary>
        public bool GetButtonUp(InType inType)
        {
            switch (inType)
            {
                case InType.ButtonA:
                    if (ButtonA.WasReleased)
                        return true;
                    break;
                case InType.ButtonB:
                    if (ButtonB.WasReleased)
                        return true;
                    break;
                case InType.ButtonX:
                    if (ButtonX.WasReleased)
                        return true;
                    break;
                case InType.ButtonY:
                    if (ButtonY.WasReleased)
                        return true;
                    break;
                case InType.ButtonL:
                    if (ButtonL.WasReleased)
                        return true;
                    break;
                case InType.ButtonR:
                    if (ButtonR.WasReleased)
                        return true;
                    break;
                case InType.Start:
                    if (Start.WasReleased)
                        return true;
                    break;
                case InType.Back:
                    if (Back.WasReleased)
                        return true;
                    break;
            }
            return false;
        }
    }
}
