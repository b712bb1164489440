/*
 * Groups the cards of one recommended combo. It forwards clicks, and Touch with a null eventData,
 * to the owning SkillRecommend, which picks the row by _index. Enabling the row refreshes every
 * card. FocusEnter reports to SkillSystem whether the whole row is unlocked.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SkillRecommendRow : MonoBehaviour, IPointerClickHandler
{
  
    public SkillRecommendCard[] _rows;
    public SkillRecommend _skillRecommend;
    public int _index;
    public void OnPointerClick(PointerEventData eventData)
    {
        _skillRecommend.OnPointerClick(this, eventData);
    }
    public void Touch()
    {
        _skillRecommend.OnPointerClick(this, null);
    }
    void Start()
    {

    }
    /// <summary>
    /// Called from OnEnable below; it only refreshes the cards.
    /// </summary>
    public void OnEnbable()
    {
        Refurbish();
    }
    void OnEnable()
    {
        OnEnbable();
    }

    public void Refurbish()
    {
        for (int i = 0; i != _rows.Length; i++)
        {
            _rows[i].Refurbish();
        }
    }

    /// <summary>
    /// True only when the card of every entry has its _skillId unlocked. It is false without a hero
    /// attribute, and true for an empty _rows when a hero attribute exists.
    /// </summary>
    public bool IsUnlock()
    {
        GameDataSave.HeroAttribute heroAttribute = GameDataSave.currPlayerData.GetPlayerHeroAttribute();
        if (heroAttribute != null)
        {
            for (int i = 0; i != _rows.Length; i++)
            {
                if (!heroAttribute.actionCard.IsUnlock(_rows[i]._skillId))
                {
                    return false;
                }
            }
            return true;
        }
        return false;
    }
    public void FocusEnter()
    {
        if (IsUnlock())
        {//已解锁
            SkillSystem.single.GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._连招技能__选择的推荐组_已解锁);
        }
        else
        {//未解锁
            SkillSystem.single.GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._连招技能__选择的推荐组_未解锁);
        }
    }

    public void FocusLeave()
    {

    }

    void Update()
    {

    }
}
