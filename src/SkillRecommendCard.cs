/*
 * Shows whether one recommended card's _skillId is unlocked for the current hero by firing 已解锁 or
 * 未解锁 on its UnityAI. It refreshes on enable, on Start and whenever its row refreshes, so the
 * first activation fires twice.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillRecommendCard : MonoBehaviour
{
    public DragMenu _dragMenu;
    public int _index;
    public Image _image;
    public int _skillId;

    void OnEnable()
    {
        Refurbish();
    }
    void Start()
    {
        Refurbish();
    }

    public void Refurbish()
    {
        GameDataSave.HeroAttribute heroAttribute = GameDataSave.currPlayerData.GetPlayerHeroAttribute();
        if (heroAttribute.actionCard.IsUnlock(_skillId))
        {//已解锁
            GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._连招技能__已解锁);
        }else
        {//未解锁
            GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._连招技能__未解锁);
        }
    }
}
