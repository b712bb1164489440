/*
 * Draws a health bar over a world object. Each LateUpdate sets the fill to HP / maxHP of
 * _unityAiAcetes.unityAI and moves _followTransform to the screen point of _root plus _offset. It
 * destroys itself once HP reaches zero or a reference is gone.
 */
using UnityEngine;
using UnityEngine.UI;

using static GameEnum;

public class FollowHp : MonoBehaviour {

    [HideInInspector]
    public Transform _root;
    [HideInInspector]
    public Vector3 _offset;
    public RectTransform _followTransform;
    public UnityAiAcetes _unityAiAcetes;
    [HideInInspector]
    public Camera _camera;
    public Image _hp;
    public bool _updateEvent;

    void Start()
    {
        var value = (float)_unityAiAcetes.unityAI.HP / (float)_unityAiAcetes.unityAI.maxHP;
        _hp.fillAmount = value;
    }
    void LateUpdate()
    {
        if (_unityAiAcetes == null || _unityAiAcetes.unityAI.HP <= 0 || _camera == null || _root == null)
        {
            Destroy(gameObject);
            return;
        }

        var value = (float)_unityAiAcetes.unityAI.HP / (float)_unityAiAcetes.unityAI.maxHP;
        // Example: HP 30 of maxHP 120 gives 0.25; the event fires only when this value changes and
        // _updateEvent is set.
        if (_hp.fillAmount != value)
        {
            _hp.fillAmount = value;

            if(_updateEvent)
            {
                GetComponent<UnityAI>().Trigger(TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__更新, null);
            }
        }

        _followTransform.position = _camera.WorldToScreenPoint(_root.transform.position + _offset);
    }
}
