/*
 * Drives one card in the hero's genius grid, addressed by a horizontal and a vertical index that
 * Set assigns and every other method relies on. Owned levels come from the player attribute's
 * GetGeniusItem(_horizontal). The level table is found through HeroGeniusData by player.sid at
 * horizontals[_horizontal].verticals[_vertical]. The top level is that table's Length - 1, and the
 * next level costs level[lv].CapExpend, paid from GameDataSave.currCap. The card shows a "+ lv"
 * label, fills the shared description panel on its nearest HeroGenius ancestor and reports upgrade
 * state through UnityAI triggers.
 */
using UnityEngine;

using static GameEnum;
using ExtendMethods;

public class GeniusCard : MonoBehaviour {

    public SpriteRenderer _view;
    public TextMesh _lv;
    public SpriteRenderer _lvBg;

    public int _nextLvCapFormatLid;
    public int _nameLid;
    public int _docLid;

    public SelectMenu _selectMenu;

    private int _horizontal;
    private int _vertical;

    public int vertical
    {
        get { return _vertical; }
    }

    /// <summary>
    /// TextMesh has no sorting layer setting of its own, so the layer "角色中" is set on its
    /// MeshRenderer.
    /// </summary>
    public void Awake()
    {
        _lv.GetComponent<MeshRenderer>().sortingLayerName = "角色中";
    }

    /// <summary>
    /// Searches upward starting at the direct parent, never this object, and returns the first
    /// HeroGenius found, or null when the root is reached without one.
    /// </summary>
    public HeroGenius GetHeroGenius()
    {
        HeroGenius heroGenius = null;

        Transform tmp = transform;
        while (tmp.parent != null)
        {
            tmp = tmp.parent;
            heroGenius = tmp.GetComponent<HeroGenius>();
            if (heroGenius != null)
            {
                break;
            }
        }

        return heroGenius;
    }

    /// <summary>
    /// Indices are stored before UpdateCardInfo reads them. The tutorial key joins the indices, so
    /// horizontal 2 and vertical 1 give "饰品2_1".
    /// </summary>
    public void Set(Sprite view, int horizontal, int vertical, int nameLib, int docLib)
    {
        _view.sprite = view;
        _vertical = vertical;
        _horizontal = horizontal;
        _nameLid = nameLib;
        _docLid = docLib;

        GetComponent<TutorialDefine>().AddTutorialDefine("饰品" + horizontal.ToString() + "_" + vertical.ToString(), HeroGenius.single._camera);

        UpdateCardInfo();
    }

    
    /// <summary>
    /// Returns the flag cached by the last Refurbish or UpdateCardInfo, so it can be stale;
    /// IsMaxLevel2 recomputes it.
    /// </summary>
    public bool IsMaxLevel()
    {
        return _isFulLv;
    }

    /// <summary>
    /// 刷新等级
    /// </summary>
    public void Refurbish()
    {
        // Updates only the max-level flag; if any lookup returns null the flag keeps its old
        // value.
        var player = GameDataSave.currPlayerData.GetPlayerHeroAttribute();
        if (player != null)
        {
            var item = player.GetGeniusItem(_horizontal);
            if (item != null)
            {
                var genius = HeroGeniusData.GetHeroGeniusForHeroNameSid(player.sid);
                if (genius != null)
                {
                    var vertical = genius.horizontals[_horizontal].verticals[_vertical];
                    var lv = item.level[_vertical];
                    if (lv >= vertical.level.Length - 1)
                    {
                        _isFulLv = true;
                    }
                    else
                    {
                        _isFulLv = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// True when the card's level has reached the last index of its level table.
    /// </summary>
    private bool _isFulLv;

    /// <summary>
    /// Example: a table of Length 5 has top level 4. Level 4 sets the flag, level 3 shows "+ 3"
    /// with the background on, and level 0 clears the label and hides the background.
    /// </summary>
    private void UpdateCardInfo()
    {
        var player = GameDataSave.currPlayerData.GetPlayerHeroAttribute();
        if (player != null)
        {
            var item = player.GetGeniusItem(_horizontal);
            if (item != null)
            {
                var genius = HeroGeniusData.GetHeroGeniusForHeroNameSid(player.sid);
                if (genius != null)
                {
                    var vertical = genius.horizontals[_horizontal].verticals[_vertical];

                    var lv = item.level[_vertical];
                    if (lv >= vertical.level.Length - 1)
                    {
                        _isFulLv = true;
                    }
                    else
                    {
                        _isFulLv = false;
                    }

                    if (lv != 0)
                    {
                        _lv.text = "+ " + lv.ToString();
                        if (_lvBg != null)
                        {
                            _lvBg.gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        _lv.text = string.Empty;
                        if (_lvBg != null)
                        {
                            _lvBg.gameObject.SetActive(false);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 刷新本卡牌的描述
    /// </summary>
    public void RefurbishGeniusDesc()
    {
        // Refreshes the label and flag first so they match the description written below.
        UpdateCardInfo();
        var player = GameDataSave.currPlayerData.GetPlayerHeroAttribute();
        if (player != null)
        {
            var item = player.GetGeniusItem(_horizontal);
            if (item != null)
            {
                var genius = HeroGeniusData.GetHeroGeniusForHeroNameSid(player.sid);
                if (genius != null)
                {
                    var vertical = genius.horizontals[_horizontal].verticals[_vertical];
                    var lv = item.level[_vertical];

                    var capText = string.Empty;

                    HeroGenius heroGenius = GetHeroGenius();

                    if (lv >= vertical.level.Length - 1)     //最大等级
                    {
                        capText = "MAX";
                        // heroGenius is null when no ancestor has one.
                        if (heroGenius != null)
                        {
                            heroGenius.GetComponent<UnityAI>().Trigger(TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__最大值, null);
                        }
                    }
                    else                                    //下一级需要消耗的经验
                    {
                        // Below the top level, level[lv] holds the cost of going from lv to lv +
                        // 1, as Upgrade pays it before incrementing. Exactly one of the three
                        // triggers fires on the HeroGenius's UnityAI per call.
                        var nextUpgradeCap = vertical.level[lv].CapExpend;
                        capText = nextUpgradeCap.ToString();

                        if (GameDataSave.currCap >= nextUpgradeCap)
                        {
                            if (heroGenius != null)
                            {
                                heroGenius.GetComponent<UnityAI>().Trigger(TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__满足, null);
                            }
                        }
                        else
                        {
                            if (heroGenius != null)
                            {
                                heroGenius.GetComponent<UnityAI>().Trigger(TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__不足, null);
                            }
                        }
                    }

                    if (heroGenius != null)
                    {
                        heroGenius._geniusDesc._name.text = LocalString.GetStringForID(vertical.nameLid);
                        heroGenius._geniusDesc._desc.text = LocalString.GetStringForID(vertical.descLid);
                        // The localized format string is passed through LocalStringFormat before
                        // capText fills it, giving "MAX" or the cost.
                        heroGenius._geniusDesc._lvCap.text = string.Format(LocalString.LocalStringFormat(LocalString.GetStringForID(_nextLvCapFormatLid)), capText);

                        heroGenius._geniusDesc._talk.text = string.Empty;
                        heroGenius._geniusDesc._upgradePlane.gameObject.SetActive(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The first test amounts to lv &lt; Length - 1. Example: Length 5, lv 3, cost 40: currCap 50
    /// allows it and 30 does not. Any failed lookup returns false.
    /// </summary>
    public bool AllowUpgrade()
    {
        var player = GameDataSave.currPlayerData.GetPlayerHeroAttribute();
        if (player != null)
        {
            var item = player.GetGeniusItem(_horizontal);
            if (item != null)
            {
                var genius = HeroGeniusData.GetHeroGeniusForHeroNameSid(player.sid);
                if (genius != null)
                {
                    var vertical = genius.horizontals[_horizontal].verticals[_vertical];
                    var lv = item.level[_vertical];

                    if (lv + 1 <= vertical.level.Length - 1 && vertical.level[lv].CapExpend <= GameDataSave.currCap)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Unlike IsMaxLevel this recomputes from saved data, and it returns true when any lookup
    /// fails, so missing data counts as maxed.
    /// </summary>
    public bool IsMaxLevel2()
    {
        var player = GameDataSave.currPlayerData.GetPlayerHeroAttribute();
        if (player != null)
        {
            var item = player.GetGeniusItem(_horizontal);
            if (item != null)
            {
                var genius = HeroGeniusData.GetHeroGeniusForHeroNameSid(player.sid);
                if (genius != null)
                {
                    var vertical = genius.horizontals[_horizontal].verticals[_vertical];
                    var lv = item.level[_vertical];

                    if (lv < vertical.level.Length - 1)
                    {
                        return false;
                    }

                    return true;
                }
            }
        }
        return true;
    }

    public bool Upgrade()
    {
        var player = GameDataSave.currPlayerData.GetPlayerHeroAttribute();
        if (player != null)
        {
            var item = player.GetGeniusItem(_horizontal);
            if (item != null)
            {
                var genius = HeroGeniusData.GetHeroGeniusForHeroNameSid(player.sid);
                if (genius != null)
                {
                    var vertical = genius.horizontals[_horizontal].verticals[_vertical];
                    var lv = item.level[_vertical];

                    // At the top level, or when a lookup fails, this returns false without
                    // refreshing the description.
                    if (lv < vertical.level.Length - 1)
                    {
                        bool isSuccess = false;

                        if (vertical.level[lv].CapExpend <= GameDataSave.currCap)
                        {
                            // Example: cost 40 with currCap 50 leaves 10 and raises the level from
                            // 3 to 4. The trigger below goes to this card's own UnityAI, not the
                            // HeroGenius's.
                            GameDataSave.currCap -= vertical.level[lv].CapExpend;
                            item.level[_vertical]++;

                            UnityAI unityAI = GetComponent<UnityAI>();
                            if (unityAI != null)
                            {
                                unityAI.Trigger(TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__天赋升级, null);
                            }

                            isSuccess = true;
                        }

                        // Runs whether or not the cost was paid, so the panel's cost text and the
                        // trigger fired there reflect the current state.
                        RefurbishGeniusDesc();

                        return isSuccess;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Cards flagged with _禁止选择 ignore the touch. Otherwise the menu selection moves here, the
    /// GeniusHorizontal on the menu's object reacts, and the max-level flag is refreshed.
    /// </summary>
    public void Touch()
    {
        var selectMenuItem = GetComponent<SelectMenuItem>();
        if (selectMenuItem._禁止选择 == false)
        {
            _selectMenu.ChangeSelect(selectMenuItem);
            _selectMenu.GetComponent<GeniusHorizontal>().SelectGenius();
            Refurbish();
        }
    }
}
