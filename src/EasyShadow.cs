/*
 * Keeps a shadow at the height of the highest matching floor collider touched this frame, plus
 * _offsetY. OnTriggerStay counts a collider only when it has an enabled TriggerBox with the fixed
 * type code and bit 0 set in _useData[1]. LateUpdate places the shadow and resets _lastH.
 */
using UnityEngine;

public class EasyShadow : MonoBehaviour
{

    public Transform _shadow;
    [HideInInspector]
    public float _floorHigh;
    public float _offsetY;

    public Transform _boxTransform;

    float _lastH;

    // Use this for initialization
    void Awake()
    {
        _lastH = -1000;

        _boxTransform = transform.FindChild("检测盒");
    }
    void OnTriggerStay(Collider other)
    {
        TriggerBox[] boxs = other.GetComponents<TriggerBox>();
        bool isIn = false;
        for (int i = 0; i != boxs.Length; ++i)
        {
            if (boxs[i].enabled && boxs[i]._collideUserType == -1312088239)
            {
                int ev = (int)boxs[i]._useData[1];
                if( (ev & 1 ) != 0 )
                {
                    isIn = true;
                    // Takes the maximum across every stay call in the frame. With floors topping
                    // at 2 and 5, _lastH becomes 5.
                    _lastH = Mathf.Max(_lastH, other.bounds.max.y);
                }
            }
        }

        if (isIn)
        {
            _floorHigh = _lastH;
        }
    }

    void LateUpdate()
    {
        _shadow.transform.position = new Vector3(_shadow.transform.position.x, _floorHigh + _offsetY, _shadow.transform.position.z);
        // Resetting lets a lower floor replace a higher one next frame. If nothing matches,
        // _floorHigh keeps its old value.
        _lastH = -10000;
    }
}
