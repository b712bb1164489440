using UnityEngine;

/// <summary>
/// 摄像机AI（摇晃）
/// Shakes the camera it sits on: for waggle.time seconds the camera is offset by
/// (x, y, z) * sin(2 pi * rate * t) * e^(-decay * t). The offset is laid over the camera's place
/// after everything else moved it in the frame and taken off again before the next step, so the
/// follow scripts never see it. A new waggle replaces the running one.
/// </summary>
public class CameraAi : MonoBehaviour
{
    GameStruct.Waggle _waggle;
    float _waggleStartTime;
    Vector3 _waggleOffset;

    public void ExecuteWaggle(GameStruct.Waggle waggle)
    {
        _waggle = waggle;
        _waggleStartTime = Time.time;
    }

    void FixedUpdate()
    {
        RemoveWaggle();
    }

    void Update()
    {
        RemoveWaggle();
    }

    void LateUpdate()
    {
        RemoveWaggle();
        if (_waggle == null)
        {
            return;
        }
        float passTime = Time.time - _waggleStartTime;
        if (passTime >= _waggle.time)
        {
            _waggle = null;
            return;
        }
        float wave = (float)(System.Math.Sin(2 * System.Math.PI * _waggle.rate * passTime) * System.Math.Exp(-_waggle.decay * passTime));
        _waggleOffset = new Vector3(_waggle.x * wave, _waggle.y * wave, _waggle.z * wave);
        transform.position = transform.position + _waggleOffset;
    }

    void RemoveWaggle()
    {
        if (_waggleOffset.x != 0 || _waggleOffset.y != 0 || _waggleOffset.z != 0)
        {
            transform.position = transform.position - _waggleOffset;
            _waggleOffset = new Vector3();
        }
    }

    void OnDisable()
    {
        RemoveWaggle();
        _waggle = null;
    }
}
