/*
 * Reward handlers for saved player data. The 增加 methods add num to _sj, currCap, _VIT and _bottle
 * without saving. UnlockHero adds a hero by name. Weapon unlocks require the hero to be unlocked
 * already; otherwise they cancel the _HCDZ资源 goods window and fire this object's _购买__未解锁角色
 * trigger. On success, a weapon unlock shows the weapon's sprite and name in _HCDZ资源, saves,
 * resets and refreshes the hero UI.
 */
using UnityEngine;

public class FetchGoods : MonoBehaviour
{

    // Use this for initialization
    [HideInInspector]
    public HCDZ资源 _HCDZ资源;
    string _unlockHeroName;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void 增加水晶(int num)
    {
        GameDataSave.currPlayerData._sj += num;
    }
    public void 增加瓶盖(int num)
    {
        GameDataSave.currCap += num;
    }
    public void 增加体力(int num)
    {
        // There is no clamp to _MVIT here, so stamina can exceed the cap that Vip签到 enforces.
        GameDataSave.currPlayerData._VIT += num;
    }
    public void 增加血瓶(int num)
    {
        GameDataSave.currPlayerData._bottle += num;
    }

    public void UnlockHero(string heroName)
    {
        // The sid is the Animator hash of the name, and an existing entry with that sid returns
        // early without saving.
        int sid = Animator.StringToHash(heroName);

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

        if (HeroSelect.single != null)
        {
            HeroSelect.single.GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__更新);
            HeroInfoPlane.single.GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__更新);
            HeroInfoPlane.single.GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__解锁);
        }

    }

    public void SetUnlockHeroName(string heroName)
    {
        // UnlockWeapon reads this name, so this call must come first.
        this._unlockHeroName = heroName;
    }

    public void UnlockWeapon(int weaponId)
    {
        UnlockHeroWeapon(_unlockHeroName, weaponId);
    }

    public void UnlockEveWeapon(int weaponId)
    {
        UnlockHeroWeapon("EVE", weaponId);
    }
    public void UnlockYumikoWeapon(int weaponId)
    {
        UnlockHeroWeapon("YUMIKO", weaponId);
    }
    public void UnlockCoraWeapon(int weaponId)
    {
        UnlockHeroWeapon("CORA", weaponId);
    }
    public void UnlockHeroWeapon(string heroName,int weaponId)
    {
        int sid = Animator.StringToHash(heroName);
        // Returns before any change, save or UI refresh, so the purchase is not applied.
        if (!GameDataSave.currPlayerData.IsUnLock(sid))
        {
            _HCDZ资源._goodsAi.Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._窗口消息__取消);
            GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._购买__未解锁角色);
            return;
        }
        GameDataSave.HeroAttribute heroAttribute = GameDataSave.currPlayerData.GetHeroAttributeForSid(sid);
        if (heroAttribute != null)
        {
            for (int i = 0; i != heroAttribute.hEquip.Length; ++i)
            {
                if (heroAttribute.hEquip[i].sid == weaponId)
                {
                    heroAttribute.hEquip[i].unlock = true;
                    break;
                }
            }
        }

        // heroDef is read only inside the heroEquip check, where its name goes into the message.
        PlayerHeroData.HeroDefine heroDef = PlayerHeroData.single.GetHeroDefineForNameSid(sid);
        GameDataSave.HeroEquip heroEquip = PlayerHeroData.single.GetHeroEquipsForEquipsSid(heroName, weaponId);
        if (heroEquip != null)
        {
            _HCDZ资源._图.sprite = heroEquip.spriteFile.GetSprite();
            // Puts the hero name and weapon name into two colored rich-text spans and hides _值 for
            // weapon rewards.
            _HCDZ资源._描述.text = string.Format("<color=#00FF4163>{0}</color>得到<color=#00FF4163>{1}</color>武器", heroDef._名称, heroEquip._名字);
            _HCDZ资源._值.gameObject.SetActive(false);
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
