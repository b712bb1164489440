using UnityEngine;

/// <summary>
/// 碰撞体点击
/// Clicks on a 3D object's collider as seen through _camera: a left click inside the collider's
/// screen rectangle fires _触摸__点击_左键 on _eventAI (this object's UnityAI when unset), with
/// _trggerParm1 in slot 1 of the parameter list (a talent row passes its row index). Clicks are
/// ignored while the tutorial holds collider touches and while the global touch level (s_touchLeve,
/// raised around pop-ups) is above this object's level.
/// </summary>
public class ColliderTouch : MonoBehaviour
{
    /// <summary>
    /// Touch levels; the values are stored as ints in AI data.
    /// </summary>
    public enum TouchLeve
    {
        Leve0,
        Leve1,
        Leve2,
        Leve3,
        Leve4,
    }

    public static TouchLeve s_touchLeve;

    public Camera _camera;
    public UnityAI _eventAI;
    public TouchLeve _touchLeve;
    public int _trggerParm1;

    void Update()
    {
        if (_camera == null || !Input.GetMouseButtonDown(0))
        {
            return;
        }
        if (TutorialDefineMamge.IsSkipColliderTouch() || _touchLeve < s_touchLeve)
        {
            return;
        }
        Collider collider = GetComponent<Collider>();
        if (collider == null)
        {
            return;
        }
        Vector3 min = _camera.WorldToScreenPoint(collider.bounds.min);
        Vector3 max = _camera.WorldToScreenPoint(collider.bounds.max);
        Vector3 mouse = Input.mousePosition;
        if (mouse.x < Mathf.Min(min.x, max.x) || mouse.x > Mathf.Max(min.x, max.x) ||
            mouse.y < Mathf.Min(min.y, max.y) || mouse.y > Mathf.Max(min.y, max.y))
        {
            return;
        }
        if (_eventAI == null)
        {
            _eventAI = GetComponent<UnityAI>();
        }
        if (_eventAI != null)
        {
            DataList list = new DataList();
            list[1] = _trggerParm1;
            _eventAI.Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._触摸__点击_左键, list);
        }
    }
}
