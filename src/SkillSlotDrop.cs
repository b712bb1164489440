/*
 * Receives UI drops on a slot and accepts only dragged SkillCards that carry the UnLock flag. It
 * then increments the counter of achievement entry 21 and hands the drop to _skillSlot.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SkillSlotDrop : MonoBehaviour, IDropHandler
{
    public SkillSlot _skillSlot;

    public void OnDrop(PointerEventData eventData)
    {
        //放置
        if (_skillSlot != null)
        {
            var skillCard = eventData.pointerDrag.GetComponent<SkillCard>();
            if (skillCard != null && (skillCard._state & SkillCard.State.UnLock) != 0)
            {
                GameDataSave.currPlayerData._achievementes[21]._计数++;
                _skillSlot.OnDrop(eventData);
            }
        }
    }
}
