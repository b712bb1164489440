/*
 * On a drop onto this UI element, copies each skill slot's _skillId into
 * UAiAtionViewPlay.s_viewAtion by slot index, sets s_singleAtionId to -1, then has the slot table
 * save the view play group.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class DragMenu : MonoBehaviour, IDropHandler  
{
    public   SkillSlotTable _skillSlotTable = null;
    public   ViewTable _viewTable = null;
    [HideInInspector]
    public   SkillSlot _enterSlot = null;

    public UnityAI _viewHeroAi = null;

    public void OnDrop(PointerEventData eventData)
    {
        for (int i=0; i!=_skillSlotTable._items.Length; ++i)
        {
			UAiAtionViewPlay.s_viewAtion[i] = _skillSlotTable._items[i]._skillId;
        }
        UAiAtionViewPlay.s_singleAtionId = -1;

        _skillSlotTable.SaveToViewPlayGroup();
    }
}
