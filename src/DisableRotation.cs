/*
 * Locks the object's rotation: Awake records the starting Euler angles with Y replaced by _eulerY,
 * and each physics step restores them whenever any axis has drifted.
 */
using UnityEngine;

public class DisableRotation : MonoBehaviour
{
    private Vector3 _oldEulerAngles;
    public float _eulerY;

    // Use this for initialization
    void Awake()
    {
        _oldEulerAngles = transform.eulerAngles;
        _oldEulerAngles.y = _eulerY;
    }

    void FixedUpdate()
    {
        if (transform.eulerAngles.x != _oldEulerAngles.x || transform.eulerAngles.y != _oldEulerAngles.y
            || transform.eulerAngles.z != _oldEulerAngles.z)
        {
            transform.eulerAngles = _oldEulerAngles;
        }
    }
}
