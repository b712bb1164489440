/*
 * Shows a purchase box for one action item priced in GameDataSave.currCap. Start colours the
 * inherited _info text and fires 满足 or 不足 on this object's UnityAI, depending on whether the price
 * fits. Update repeats that check every frame but fires only when the answer changes. Buy checks
 * the price again, records the item id as unlocked in the current hero's actionCard and subtracts
 * the price. It then refreshes the drag menu's view table and fires confirmation triggers on
 * itself and on _skillCard. When the price does not fit, Buy fires 盖瓶不足 instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class MgsBuySkill : MessageBoxUI
{
    [HideInInspector]
    public SkillCard _skillCard;
    public ActionSystemData.ActionItem _actionItem;
    public Color _未足够钱;
    public Color _已足够钱;
    public Image _skill;
   
    /// <summary>
    /// Holds the last affordability result Update acted on, so the triggers fire only when it
    /// flips.
    /// </summary>
    bool _last = false;
    void Start()
    {
        _skill.sprite = _actionItem.view;
        // Equality counts as enough: a price of 30 with currCap 30 passes.
        if (_actionItem.cap <= GameDataSave.currCap)
        {
            _info.color = _已足够钱;
            GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.UI, ThreadDefine.TriggerSelect._事件触发__满足);
        }
        else
        {
            _info.color = _未足够钱;
            GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.UI, ThreadDefine.TriggerSelect._事件触发__不足);
        }
    }
    void Update()
    {
        if (_actionItem.cap <= GameDataSave.currCap)
        {
            if (!_last)
            {
                _last = true;
                _info.color = _已足够钱;
                GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.UI, ThreadDefine.TriggerSelect._事件触发__满足);
            }
        }
        else
        {
            if (_last)
            {
                _last = false;
                _info.color = _未足够钱;
                GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.UI, ThreadDefine.TriggerSelect._事件触发__不足);
            }
        }
    }

    public void Buy()
    {
        if (_actionItem.cap <= GameDataSave.currCap)
        {
            GameDataSave.currPlayerData.GetPlayerHeroAttribute().actionCard.AddUnlockId(_actionItem.id);
            GameDataSave.currCap -= _actionItem.cap;
            if (_skillCard != null && _skillCard._dragMenu != null)
            {
                _skillCard._dragMenu._viewTable.RefurbishState();
            }
            GameDataSave.currPlayerData._achievementes[20]._计数++;
            GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.UI, ThreadDefine.TriggerSelect._窗口消息__确认);

            _skillCard.GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.UI, ThreadDefine.TriggerSelect._连招技能__新解锁);
        }
        else
        {
            GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._解锁英雄__盖瓶不足);
        }
    }
}
