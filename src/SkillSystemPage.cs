/*
 * Lets the player switch between manual and recommended skill modes and shows which one is active.
 * The choice lives in the hero attribute's actionCard._select. Refurbish reads it, sends the
 * focus-leave trigger to one menu AI and then the focus-enter trigger to the other, and treats any
 * value other than recommend as manual. Both select methods write the choice first, then refresh.
 */
using UnityEngine;

public class SkillSystemPage : MonoBehaviour
{

    public UnityAI _手动;
    public UnityAI _推荐;
    // Use this for initialization
    void Start()
    {
        Refurbish();        
    }
    void Refurbish()
    {
        GameDataSave.HeroAttribute heroAttribute = GameDataSave.currPlayerData.GetPlayerHeroAttribute();
        if (heroAttribute.actionCard._select == GameDataSave.UserSelect.recommend)
        {
            _手动.Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._选择菜单__焦点离开);
            _推荐.Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._选择菜单__焦点进入);
        }
        else
        {
            _推荐.Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._选择菜单__焦点离开);
            _手动.Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._选择菜单__焦点进入);
        }
    }

    public void SelectManual()
    {
        GameDataSave.HeroAttribute heroAttribute = GameDataSave.currPlayerData.GetPlayerHeroAttribute();
        heroAttribute.actionCard._select = GameDataSave.UserSelect.manual;
        Refurbish();
    }
    public void SelectRecommend()
    {
        GameDataSave.HeroAttribute heroAttribute = GameDataSave.currPlayerData.GetPlayerHeroAttribute();
        heroAttribute.actionCard._select = GameDataSave.UserSelect.recommend;
        Refurbish();
    }
    // Update is called once per frame
    void Update()
    {

    }
}
