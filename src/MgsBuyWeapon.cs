/*
 * Shows an unlock box for one hero equip, which Start, Update and Buy each look up by
 * _heroEquip.sid through PlayerHeroData.single. Start copies the description from
 * _heroInfoEquipItem and puts the equip sprite on every weapon image. It then fires a 盖瓶 or 水晶
 * display trigger, plus 满足 or 不足 from the unlock price. Update uses allowUnlock() and fires only
 * when the result changes. Buy deducts the price, appends a new unlocked HeroEquipA to the current
 * hero, notifies the list item and closes the box; when the price does not fit, it sends an
 * insufficient-currency event to HeroSelect.
 */
using UnityEngine;
using UnityEngine.UI;

public class MgsBuyWeapon : MessageBoxUI
{
    [HideInInspector]
    public GameDataSave.HeroEquipA _heroEquip;

    [HideInInspector]
    public HeroInfoEquipItem _heroInfoEquipItem;
    public int _heroSid;
    public Color _未足够钱;
    public Color _已足够钱;
    public Image[] _weapons;
    public Text _描述;
    /// <summary>
    /// Holds the last allowUnlock result Update acted on, so the triggers fire only on a change.
    /// </summary>
    bool _lastStea = false;
    public string _编号;
    void Start()
    {
        _描述.text = _heroInfoEquipItem._描述.text;
        GameDataSave.HeroEquip heroEquip = PlayerHeroData.single.GetHeroEquipsForEquipsSid(_heroEquip.sid);
        if (heroEquip != null)
        {
            Sprite sp = heroEquip.spriteFile.GetSprite();
            for (int i = 0; i != _weapons.Length; i++)
                _weapons[i].sprite = sp;
        }
        //"解锁":{"类型":"盖瓶"},
        if (heroEquip._解锁._type == GameDataSave.UnlockType._盖瓶)
        {
            GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.UI, ThreadDefine.TriggerSelect._解锁英雄__盖瓶显示);
            // A _盖瓶 unlock is compared against currCap; every other unlock type goes to the else
            // branch and is compared against the player's _sj.
            if (heroEquip._解锁._value <= GameDataSave.currCap)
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
        else
        {
            //"解锁":{"类型":"水晶"},
            GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.UI, ThreadDefine.TriggerSelect._解锁英雄__水晶显示);
            // Equality counts as enough in both branches.
            if (heroEquip._解锁._value <= GameDataSave.currPlayerData._sj)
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
    }
    void Update()
    {
        GameDataSave.HeroEquip heroEquip = PlayerHeroData.single.GetHeroEquipsForEquipsSid(_heroEquip.sid);
        bool unlock = heroEquip._解锁.allowUnlock();
        if (unlock)
        {
            if (!_lastStea)
            {
                _lastStea = true;
                if (_info != null)
                    _info.color = _已足够钱;
                GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.UI, ThreadDefine.TriggerSelect._事件触发__满足);
            }
        }
        else
        {
            if (_lastStea)
            {
                _lastStea = false;
                if (_info != null)
                    _info.color = _未足够钱;
                GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.UI, ThreadDefine.TriggerSelect._事件触发__不足);
            }
        }
    }

    public void Buy()
    {
        GameDataSave.HeroEquip heroEquip = PlayerHeroData.single.GetHeroEquipsForEquipsSid(_heroEquip.sid);
        if (heroEquip._解锁.allowUnlock())
        {
            heroEquip._解锁.Deduct();

            GameDataSave.HeroAttribute heroAtrribute = GameDataSave.currPlayerData.GetPlayerHeroAttribute();
            if (heroAtrribute != null)
            {
                PlayerHeroData.HeroDefine heroDefine = PlayerHeroData.single.GetHeroDefineForNameSid(heroAtrribute.sid);
                // A fresh HeroEquipA is built from the hero's definition instead of reusing
                // _heroEquip, and it is flagged unlocked before it is stored.
                GameDataSave.HeroEquipA newHeroEquipA = heroDefine.CreateEquipsA(_heroEquip.sid);
                newHeroEquipA.unlock = true;
                GameDataSave.currPlayerData._achievementes[19]._计数++;
                // The array is passed by ref, so the helper can swap in a new hEquip array with
                // the item appended.
                DataArray.Add(ref heroAtrribute.hEquip, newHeroEquipA);
                // The item gets 已解锁 and then 刷新 before BuyOk runs.
                _heroInfoEquipItem.GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.UI, ThreadDefine.TriggerSelect._选择菜单__已解锁);
                _heroInfoEquipItem.GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.UI, ThreadDefine.TriggerSelect._选择菜单__刷新);

                _heroInfoEquipItem.BuyOk();
            }
            // Reached after any passing allowUnlock, whether or not a hero attribute was found.
            Destroy(this.gameObject);
        }
        else
        {//盖瓶
            //"解锁":{"类型":"盖瓶"},
            if (heroEquip._解锁._type == GameDataSave.UnlockType._盖瓶)
                HeroSelect.single.GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._解锁英雄__盖瓶不足);
            // Because these are two separate checks, an unlock type that is neither _盖瓶 nor _水晶
            // fires no event.
            if (heroEquip._解锁._type == GameDataSave.UnlockType._水晶)
                HeroSelect.single.GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._解锁英雄__水晶不足);

        }
    }
}
