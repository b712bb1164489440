/*
 * Keeps one controller vibration running for a limited time. Callers start it through ApplyVibrate
 * on the single instance, which is created on first use, and Update stops it once the stored end
 * time has passed. Both methods reach the device through the Start control of the joystick input,
 * and they skip the device call when any link in that chain is null.
 */
using UnityEngine;
using InControl;
public class PadVibrate :MonoBehaviour
{
    private static PadVibrate s_single;
    public float _passEnd = 0;
    bool _has = false;
    public static PadVibrate single
    {
        get
        {
            // On first use this creates a hidden GameObject, and DontDestroyOnLoad keeps the
            // instance and any running timeout alive across scene loads.
            if (s_single == null)
            {
                GameObject go = new GameObject("__PadVibrate__");
                GameObject.DontDestroyOnLoad(go);
                s_single = go.AddComponent<PadVibrate>();
            }
            return s_single;
        }
    }


    void Update()
    {
        if (_has)
        {
            if (Time.realtimeSinceStartup >= _passEnd)
            {
                if (PlayerInput.InputManage.Singleton != null && PlayerInput.InputManage.Singleton._joystickInput != null && PlayerInput.InputManage.Singleton._joystickInput.Start != null)
                {
                    PlayerInput.InputManage.Singleton._joystickInput.Start.Device.StopVibration();
                }
                _has = false;
            }
        }
    }
    public void ApplyVibrate(float l, float r, float skipTime)
    {

        // The duration is capped at 2 seconds and measured in real time. Example: a call at t=10
        // with skipTime 5 stops at t=12, and a later call replaces the end time.
        skipTime = Mathf.Min(skipTime, 2);
        _passEnd = Time.realtimeSinceStartup + skipTime;
        _has = true;
        if (PlayerInput.InputManage.Singleton != null && PlayerInput.InputManage.Singleton._joystickInput != null && PlayerInput.InputManage.Singleton._joystickInput.Start != null)
        {
            PlayerInput.InputManage.Singleton._joystickInput.Start.Device.Vibrate(l, r);
        }
    }
}
