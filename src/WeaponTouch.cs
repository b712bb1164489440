/*
 * Handles a click on a weapon entry: fires the click trigger on its UnityAI when present, then
 * opens a purchase window showing the equipment's unlock value.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class WeaponTouch : MonoBehaviour , IPointerClickHandler {
    /// <summary>
    /// 购买窗口的预设
    /// </summary>
    public GameObject _购买窗口资源;

    [HideInInspector]
    public GameDataSave.HeroEquip _heroEquip;


    public void OnPointerClick(PointerEventData eventData) {
        var ai = GetComponent<UnityAI>();
        if (ai != null) {
            ai.Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._触摸__点击_左键);
        }
        {
            // A new window is instantiated on every click.
            var go = GameObject.Instantiate(_购买窗口资源) as GameObject;
            var p = go.GetComponent<MgsBuyWeapon>() as global::MgsBuyWeapon;
            p._title.text = ("购买");
            p._info.text = (_heroEquip._解锁._value.ToString());
        }
    }
}
