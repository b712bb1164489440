/*
 * Provides unlock actions for the hero whose sid is the Animator hash of "EVE". They can add the
 * hero, unlock all or one of its equipment entries, or add every skill card id. After changing
 * GameDataSave.currPlayerData, the methods call SaveAll and then Rest. When a HeroSelect instance
 * exists, they also send update triggers to HeroSelect and HeroInfoPlane, plus an unlock trigger
 * to HeroInfoPlane.
 */
using UnityEngine;

public class EveUnlockWeapon : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void UnlockEve()//解锁EVE角色
    {
        // An existing _heroAttributes entry with this sid means the hero is already owned, so the
        // method returns without saving or triggering.
        int sid = Animator.StringToHash("EVE");

        for (int i = 0; i != GameDataSave.currPlayerData._heroAttributes.Length; ++i)
        {
            if (GameDataSave.currPlayerData._heroAttributes[i].sid == sid)
            {
                return;
            }
        }

        GameDataSave.currPlayerData.UlockHero(sid);

        GameDataSave.SaveAll();
        GameDataSave.Rest();

        // Only HeroSelect.single is checked, so the calls assume HeroInfoPlane.single exists
        // whenever HeroSelect.single does.
        if (HeroSelect.single != null)
        {
            HeroSelect.single.GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__更新);
            HeroInfoPlane.single.GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__更新);
            HeroInfoPlane.single.GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__解锁);
        }

    }

    public void UnlockAllWeapon()//解锁EVE的全部武器
    {
        GameDataSave.HeroAttribute heroAttribute = GameDataSave.currPlayerData.GetHeroAttributeForSid(Animator.StringToHash("EVE"));
        // If EVE is not owned, no equipment changes, but the save and UI refresh still run.
        if (heroAttribute != null)
        {
            for (int i = 0; i != heroAttribute.hEquip.Length; ++i)
            {
                heroAttribute.hEquip[i].unlock = true;
            }
        }

        GameDataSave.SaveAll();
        GameDataSave.Rest();

        if (HeroSelect.single != null)
        {
            HeroSelect.single.GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__更新);
            HeroInfoPlane.single.GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__更新);
            HeroInfoPlane.single.GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__解锁);
        }
    }

    public void UnlockWeapon(int weaponId) // 解锁角色武器
    {
        GameDataSave.HeroAttribute heroAttribute = GameDataSave.currPlayerData.GetHeroAttributeForSid(Animator.StringToHash("EVE"));
        if (heroAttribute != null)
        {
            for (int i = 0; i != heroAttribute.hEquip.Length; ++i)
            {
                // Only the first hEquip entry whose sid equals weaponId is unlocked. With no
                // match, nothing unlocks, yet the data is still saved.
                if (heroAttribute.hEquip[i].sid == weaponId)
                { 
                    heroAttribute.hEquip[i].unlock = true;
                    break;
                }
            }
        }

        GameDataSave.SaveAll();
        GameDataSave.Rest();

        if (HeroSelect.single != null)
        {
            HeroSelect.single.GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__更新);
            HeroInfoPlane.single.GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__更新);
            HeroInfoPlane.single.GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__解锁);
        }
    }


    public void UnlockEveAllSkill()//解锁所有技能卡
    {
        GameDataSave.HeroAttribute heroAttribute = GameDataSave.currPlayerData.GetHeroAttributeForSid(Animator.StringToHash("EVE"));
        // Unlike the weapon methods, this returns without saving or refreshing when EVE is not
        // owned.
        if (heroAttribute == null)
        {
            return;
        }

        // Looks up the skill list by the hero's sid and passes each item id to AddUnlockId. A null
        // lookup adds nothing but still saves.
        ActionSystemData.HeroAction heroSkillCard = ActionSystemData.GetHeroActionForHeroNameSid(heroAttribute.sid);
        if (heroSkillCard != null)
        {
            for (int i = 0; i != heroSkillCard.actionItems.Length; ++i)
            {
                heroAttribute.actionCard.AddUnlockId(heroSkillCard.actionItems[i].id);
            }
        }

        GameDataSave.SaveAll();
        GameDataSave.Rest();

        if (HeroSelect.single != null)
        {
            HeroSelect.single.GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__更新);
            HeroInfoPlane.single.GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__更新);
            HeroInfoPlane.single.GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__解锁);
        }
    }
}
