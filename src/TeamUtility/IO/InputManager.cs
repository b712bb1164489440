/*
 * Declares the input system's vocabulary: enums for devices, D-pad and trigger axes and buttons,
 * input states, event kinds and input types, plus resource name constants and the scan types.
 * ScanSettings describes a scan by its ScanFlags, a joystick index, a timeout, a cancel button
 * name and user data. ScanResult carries the flags along with a key, a joystick, a joystick axis,
 * a mouse axis and user data, and ScanHandler takes a ScanResult and returns bool. AxisScanHandler
 * and KeyScanHandler each take an axis index or a KeyCode together with an object array.
 */
using System;

using UnityEngine;

namespace TeamUtility.IO
{
    public enum InputDevice
    {
        KeyboardAndMouse = 0,
        Joystick
    }

    public enum InputDPADAxis
    {
        Horizontal = 0,
        Vertical
    }

    public enum InputDPADButton
    {
        Left = 0,
        Right,
        Up,
        Down,
        Left_Up,
        Right_Up,
        Left_Down,
        Right_Down,
        /// <summary>
        /// Any follows the eight directions, so its value is 8.
        /// </summary>
        Any
    }

    public enum InputTriggerAxis
    {
        Left = 0,
        Right
    }

    public enum InputTriggerButton
    {
        Left = 0,
        Right,
        Any
    }

    public enum InputState
    {
        Pressed = 0,
        Released,
        Held
    }

    public enum InputEventType
    {
        Axis = 0,
        Button,
        Key
    }

    public enum InputType
    {
        Button = 0,
        MouseAxis,
        DigitalAxis,
        AnalogAxis,
        RemoteAxis,
        RemoteButton,
        AnalogButton
    }

    /// <summary>
    /// The flags combine with |: Key | JoystickAxis gives 0xA, and membership is tested with (flags
    /// &amp; ScanFlags.Key) != 0.
    /// </summary>
    [Flags]
    public enum ScanFlags
    {
        None = 0x0,
        Key = 0x2,
        JoystickButton = 0x4,
        JoystickAxis = 0x8,
        MouseAxis = 0x10
    }

    public delegate bool ScanHandler(ScanResult result);
    public delegate bool AxisScanHandler(int axis, object[] userData);
    public delegate bool KeyScanHandler(KeyCode key, object[] userData);

    public static class ResourcePaths
    {
        public const string INPUT_ADAPTER_DEFAULT_CONFIG = "input_adapter_default_config";
        public const string INPUT_MANAGER_DEFAULT_CONFIG = "input_manager_default_config";
        public const string CUSTOM_PROJECT_SETTINGS = "input_manager_project_settings";
    }

    public struct ScanSettings
    {
        public ScanFlags scanFlags;
        public int joystick;
        public float timeout;
        public string cancelScanButton;
        public object userData;
    }

    public struct ScanResult
    {
        public ScanFlags scanFlags;
        public KeyCode key;
        public int joystick;
        public int joystickAxis;
        public int mouseAxis;
        public object userData;
    }
}
