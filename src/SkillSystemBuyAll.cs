/*
 * Unlocks every action card of the player's current hero at once. If GameDataSave.currSj covers
 * _所需水晶, the cost is deducted, each of the hero's action item ids is unlocked, the skill views are
 * refreshed and a completion event fires. Otherwise a not-enough event fires.
 */
using GameDefine;
using UnityEngine;

public class SkillSystemBuyAll : MonoBehaviour
{
    public int _所需水晶;
    public UnityAI _eventAi;
    // Use this for initialization
    void Start()
    {
        // hasLock returns true while at least one card is still locked, so the offer closes at
        // start only when every card is already unlocked.
        if (!hasLock())
        {
            _eventAi.Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__关闭, null);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void BuyAll()
    {
        if(GameDataSave.currSj >= _所需水晶)
        {
            GameDataSave.currSj -= _所需水晶;

            GameDataSave.HeroAttribute ha = GameDataSave.currPlayerData.GetPlayerHeroAttribute();
            var aci = ActionSystemData.GetActionItemForHero(GameDataSave.currPlayerData.GetPlayerHeroAttribute().sid);
            for (int i = 0; i != aci.Length; ++i)
            {
                ha.actionCard.AddUnlockId(aci[i].id);
            }
            // Refreshes the skill table and the recommendations so the newly unlocked cards show.
            SkillSystem.single._viewTable.RefurbishState();
            SkillSystem.single._skillRecommend.Refurbish();
            _eventAi.Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__完成, null);
        }
        else
        {
            _eventAi.Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__水晶不足, null);
        }
    }


    public bool hasLock()
    {
        GameDataSave.HeroAttribute ha = GameDataSave.currPlayerData.GetPlayerHeroAttribute();
        var aci = ActionSystemData.GetActionItemForHero(GameDataSave.currPlayerData.GetPlayerHeroAttribute().sid);
        for (int i = 0; i != aci.Length; ++i)
        {
            // Returns on the first locked card found. An empty item list returns false.
            if (ha.actionCard.CheckUnlockId(aci[i].id) == false)
            {
                return true;
            }
        }
        return false;
    }
}
