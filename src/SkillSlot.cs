/*
 * Places a dragged SkillCard's skill into this slot of the drag menu's slot table. Its OnDrop is
 * reached through SkillSlotDrop; the class is not an event handler itself.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SkillSlot : MonoBehaviour
{

    public DragMenu _dragMenu;
    public int _index;
    public Image _image;
    public int _skillId;


    void Start()
    {

    }



    public void OnDrop(PointerEventData eventData)
    {
        //放置
        var skillCard = eventData.pointerDrag.GetComponent<SkillCard>();
        if (skillCard != null)
        {
            //假如存在
            int index = _dragMenu._skillSlotTable.FindIndex(skillCard._skillId);
            //假如有位置的存在
            if (index > -1)
            {
                //原先的脚本
                var viewSlot = _dragMenu._skillSlotTable.GetSkillSlotForIndex(_index);
                // If the skill already sits at another index, that index is given this slot's
                // current skill before the card's skill is written here, so the two trade places.
                _dragMenu._skillSlotTable.Replace(index, viewSlot._skillId);
            }

            _dragMenu._skillSlotTable.ClearSlotForSkillId(skillCard._skillId);
            _dragMenu._skillSlotTable.Replace(_index, skillCard._skillId);

            _dragMenu._viewTable.RefurbishState();
            _dragMenu.OnDrop(eventData);
        }
    }
}
