/*
 * Level-up purchase dialog for the current hero. Start reads the cost from the level table, colors
 * the cost text by whether currCap covers it and fires the matching trigger, then fills two stat
 * cards for the current and next level. Update re-checks the currency every frame and fires a
 * trigger only when affordability flips. Buy spends the cost and raises the level, NoCapBuy raises
 * it for free; both refresh the info plane and rerun Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class _购买等级窗口 : MessageBoxUI {

    [System.Serializable]
    public class Card {
        public Text _等级;
        public Text _攻击力;
        public Text _生命力;
    }

    [HideInInspector]
    public _购买等级 __购买等级;

    /// <summary>
    /// Overwritten by Start from the level table and subtracted from currCap by Buy.
    /// </summary>
    public int _所需瓶盖 = 0;
    /// <summary>
    /// 当前角色的编号
    /// </summary>
    public int _heroSid;

    /// <summary>
    /// 未满足条件的颜色
    /// </summary>
    public Color _未足够钱;
    /// <summary>
    /// 满足条件的颜色
    /// </summary>
    public Color _已足够钱;

    /// <summary>
    /// 技能的精灵
    /// </summary>
    public Image _skill;

    /// <summary>
    /// 角色名的精灵
    /// </summary>
    public Image _heroName;

    /// <summary>
    /// 等级的对象
    /// </summary>
    public Card _left;
    public Card _right;

    [HideInInspector]
    public HeroInfoPlane _heroInfoPlane;

    //以下为对象数据
    private bool _lastState = false;

    public string _编号;

    void Start () {

        var heroAttr = GameDataSave.currPlayerData.GetPlayerHeroAttribute();
        var heroDefine = PlayerHeroData.single.GetHeroDefineForNameSid(heroAttr.sid);
        _所需瓶盖 = heroDefine.levels[heroAttr.level].nextLevelCap;

        //弹出对话框
        _info.text = _所需瓶盖.ToString();

        //设置窗口的颜色
        if (_所需瓶盖 <= GameDataSave.currCap) {
            _info.color = _已足够钱;

            GetComponent<UnityAI>()
                .Trigger(
                    GameEnum.TriggerSource.UI,
                    ThreadDefine.TriggerSelect._事件触发__满足
                );
        } else {
            _info.color = _未足够钱;
            GetComponent<UnityAI>()
                .Trigger(
                    GameEnum.TriggerSource.UI,
                    ThreadDefine.TriggerSelect._事件触发__不足
                );
        }

        {

            if (heroAttr != null && heroDefine != null) {
                _heroName.sprite = heroDefine._人物名图;

                // Order matters: the next-level calculations leave next-level values on the hero
                // for the right card, and the current-level calculations then restore current
                // values for the left card and for the hero itself.
                HeroSelect.single.currentHero.CalculateNextLevelAttack(heroAttr.sid);
                HeroSelect.single.currentHero.CalculateNextLevelMaxHP(heroAttr.sid);

                // Level is stored from zero, so a stored level 0 shows 1 on the left and 2 on the
                // right.
                _right._等级.text = (heroAttr.level + 2).ToString();
                _right._攻击力.text = (HeroSelect.single.currentHero.attackPower).ToString();
                _right._生命力.text = (HeroSelect.single.currentHero.maxHP).ToString();


                HeroSelect.single.currentHero.CalculateAttack(heroAttr.sid);
                HeroSelect.single.currentHero.CalculateMaxHP(heroAttr.sid);

                _left._等级.text = (heroAttr.level + 1).ToString();
                _left._攻击力.text = (HeroSelect.single.currentHero.attackPower).ToString();
                _left._生命力.text = (HeroSelect.single.currentHero.maxHP).ToString();

                if(heroAttr.level >= 19)
                {
                    MaxLeveEvent();
                }
            }
        }

    }

    void Update() {
        if(_所需瓶盖 <= GameDataSave.currCap) {
            if(_lastState == false) {
                _lastState = true;
                _info.color = _已足够钱;

                GetComponent<UnityAI>()
                .Trigger(
                    GameEnum.TriggerSource.UI,
                    ThreadDefine.TriggerSelect._事件触发__满足
                );
            }
        } else {
            if(_lastState == true) {
                _lastState = false;
                _info.color = _未足够钱;

                GetComponent<UnityAI>()
                .Trigger(
                    GameEnum.TriggerSource.UI,
                    ThreadDefine.TriggerSelect._事件触发__不足
            );
            }
        }
    }

    public void MaxLeveEvent()
    {
        GetComponent<UnityAI>()
                .Trigger(
                    GameEnum.TriggerSource.Event,
                    ThreadDefine.TriggerSelect._事件触发__最大值
                );
    }

    /// <summary>
    /// 购买方法
    /// </summary>
    public bool Buy() {
        if(_所需瓶盖 <= GameDataSave.currCap) {
            var heroAttr = GameDataSave.currPlayerData.GetPlayerHeroAttribute();
            var heroDefine = PlayerHeroData.single.GetHeroDefineForNameSid(heroAttr.sid);
            // Rechecks the table cost and requires a next entry: with 20 levels, stored level 18
            // may rise to 19, but level 19 is refused and Buy returns false.
            if(heroDefine.levels[heroAttr.level].nextLevelCap <= GameDataSave.currCap && heroAttr.level + 1 <= heroDefine.levels.Length - 1) {
                // Deducts the field set by Start, not the value just read from the table.
                GameDataSave.currCap -= _所需瓶盖;
                heroAttr.level += 1;
                // Achievement entry 17's counter keeps the highest level reached.
                if(heroAttr.level > GameDataSave.currPlayerData._achievementes[17]._计数) {
                    GameDataSave.currPlayerData._achievementes[17]._计数 = heroAttr.level;
                }
                _heroInfoPlane._升级();

                // Rerunning Start refreshes the cost, colors and both stat cards for the new
                // level.
                Start();
                //进行动作系统控制

                if(heroAttr.level >= 19)
                {
                    MaxLeveEvent();
                }
                return true;
            }
        }
        return false;
    }

    public bool NoCapBuy() {
        var heroAttr = GameDataSave.currPlayerData.GetPlayerHeroAttribute();
        var heroDefine = PlayerHeroData.single.GetHeroDefineForNameSid(heroAttr.sid);
        // Same level bound as Buy, but with no currency check or deduction.
        if(heroAttr.level + 1 <= heroDefine.levels.Length - 1) {
            heroAttr.level += 1;
            if(heroAttr.level > GameDataSave.currPlayerData._achievementes[17]._计数) {
                GameDataSave.currPlayerData._achievementes[17]._计数 = heroAttr.level;
            }
            _heroInfoPlane._升级();

            Start();
            //进行动作系统控制

            if (heroAttr.level >= 19) {
                MaxLeveEvent();
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Open and close triggers follow the component's enabled state.
    /// </summary>
    void OnEnable() {
        GetComponent<UnityAI>()
               .Trigger(
                   GameEnum.TriggerSource.Event,
                   ThreadDefine.TriggerSelect._事件触发__打开
               );
    }

    void OnDisable() {
        GetComponent<UnityAI>()
               .Trigger(
                   GameEnum.TriggerSource.Event,
                   ThreadDefine.TriggerSelect._事件触发__关闭
               );
    }


}
