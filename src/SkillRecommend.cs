/*
 * Builds and drives the list of recommended combo groups for the current hero. Awake loads the
 * hero's HeroAction and takes the saved recommend index as the viewed row. Load then instantiates
 * one SkillRecommendRow per recommendGroup and fills its cards. Start sizes the panel and places
 * the _混直位置 marker before the first focus pass. Clicking a row (through SkillRecommendRow) changes
 * the viewed index, moves focus via RefurbishSelect, and pushes that group's action ids to the
 * preview through PlayerView. It then shows the total price of the row's still-locked cards
 * through SkillSystem.ShowBuyValue.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class SkillRecommend : MonoBehaviour
{
    public GameObject _推荐列资源;
    public GameObject _购买窗口资源;
    public RectTransform _开始位置;
    /// <summary>
    /// Row spacing: row i is placed _间隔 * i below the first, and the panel height is _间隔 times the
    /// row count.
    /// </summary>
    public float _间隔;

    public RectTransform _面板;
    public RectTransform _混直位置;
    /// <summary>
    /// Per-row offset of _混直位置; with _混直间隔 40, viewed index 2 puts it at y 80.
    /// </summary>
    public float _混直间隔;
    public ActionSystemData.HeroAction _heroAction;


    public SkillRecommendRow[] _recommendRows;


    [HideInInspector]
    public UnityAI _viewHeroAi;

    /// <summary>
    /// The row currently shown; it starts at the saved recommend, changes on clicks, and resets to
    /// 0 when out of range.
    /// </summary>
    int _viewRecommendIndex;


    /// <summary>
    /// The last viewed index whose row was fully unlocked, as recorded by RefurbishSelect.
    /// </summary>
    int _lastValidViewRecommendIndex;


    /// <summary>
    /// The row holding focus; it receives 焦点离开 before focus moves elsewhere.
    /// </summary>
    SkillRecommendRow _lastRecommendRows;
    void Awake()
    {
        _heroAction = ActionSystemData.GetHeroActionForHeroNameSid(GameDataSave.currPlayerData._heroSid);

        GameDataSave.HeroAttribute heroAttribute = GameDataSave.currPlayerData.GetPlayerHeroAttribute();
        if (heroAttribute != null)
            _viewRecommendIndex = heroAttribute.actionCard.recommend;
        // Load runs in Awake, so the rows exist before OnEnable and Start use them.
        Load();
    }


    void Start()
    {
        _面板.sizeDelta = new Vector2(_面板.sizeDelta.x, _间隔 * _recommendRows.Length);
        _混直位置.anchoredPosition = new Vector2(_混直位置.anchoredPosition.x, _viewRecommendIndex * _混直间隔);
        RefurbishSelect();
    }

    void OnEnable()
    {
        PlayerView();
    }
    void Load()
    {
        ActionSystemData.HeroAction heroAction = ActionSystemData.GetHeroActionForHeroNameSid(GameDataSave.currPlayerData._heroSid);
        if (heroAction != null)
        {

            float y = 0;
            _recommendRows = new SkillRecommendRow[heroAction.recommendGroup.Length];
            for (int i = 0; i != heroAction.recommendGroup.Length; i++)
            {
                // With _间隔 60, row 2 gets y -120.
                y = -1.0f * _间隔 * i;
                GameObject gs = GameObject.Instantiate(_推荐列资源);
                SkillRecommendRow recommendRow = gs.GetComponent<SkillRecommendRow>();
                //新手指引
                gs.GetComponent<TutorialDefine>().AddTutorialDefine("推荐列表" + i.ToString(), null);
                recommendRow._skillRecommend = this;
                _recommendRows[i] = recommendRow;
                RectTransform rectTransform = recommendRow.GetComponent<RectTransform>();
                rectTransform.position = new Vector3(rectTransform.position.x, y, rectTransform.position.z);
                // Passing worldPositionStays false keeps the position just set as a local offset,
                // so the rows stack downward from _开始位置.
                rectTransform.SetParent(_开始位置, false);
                recommendRow._index = i;
                if( recommendRow != null)
                {
                    // Exactly five cards are filled per row, so each group needs at least five ids
                    // and each row prefab at least five cards. An id with no action item leaves
                    // its card as the prefab made it.
                    for (int j =0; j!=5;j++)
                    {
                        int actionId = heroAction.recommendGroup[i]._actionId[j];
                        ActionSystemData.ActionItem actionItem = heroAction.GetActionItem(actionId);
                        if ( actionItem != null)
                        {
                            recommendRow._rows[j]._image.sprite = actionItem.view;
                            recommendRow._rows[j]._index = j;
                            recommendRow._rows[j]._skillId = actionItem.id;
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Refreshes the cards of every row and then the focus state; it does nothing before any rows
    /// exist.
    /// </summary>
    public void Refurbish()
    {
        if (_recommendRows == null || _recommendRows.Length == 0)
            return;
        for (int i = 0; i != _recommendRows.Length; i++)
        {
            _recommendRows[i].Refurbish();
        }
        RefurbishSelect();
    }



    void RefurbishSelect()
    {
        GameDataSave.HeroAttribute heroAttribute = GameDataSave.currPlayerData.GetPlayerHeroAttribute();
        if (heroAttribute != null && _heroAction.recommendGroup.Length != 0 && _recommendRows.Length > 0)
        {
            // An index past the last group falls back to row 0 for both indices.
            if (_viewRecommendIndex >= _heroAction.recommendGroup.Length)
            {
                _viewRecommendIndex = 0;
                _lastValidViewRecommendIndex = 0;
            }
            // This guard checks the saved actionCard.recommend, not the viewed index; when the
            // saved value is out of range, focus is left unchanged.
            if ( ((int)heroAttribute.actionCard.recommend) < _heroAction.recommendGroup.Length )
            {
                // Selecting the same row again still sends it 焦点离开 before 焦点进入.
                if (_lastRecommendRows)
                {
                    _lastRecommendRows.GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._选择菜单__焦点离开);
                }
                _lastRecommendRows = _recommendRows[_viewRecommendIndex];
                if (_lastRecommendRows.IsUnlock())
                {
                    _lastValidViewRecommendIndex = _viewRecommendIndex;
                    _lastRecommendRows.GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._选择菜单__已解锁);
                }
                else
                {
                    _lastRecommendRows.GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._选择菜单__未解锁);
                }
                _lastRecommendRows.GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._选择菜单__焦点进入);
            }
        }
    }
    void RefurbishSelectOld()
    {
        GameDataSave.HeroAttribute heroAttribute = GameDataSave.currPlayerData.GetPlayerHeroAttribute();
        if (heroAttribute != null && _heroAction.recommendGroup.Length != 0 && _recommendRows.Length > 0)
        {
            if (heroAttribute.actionCard.recommend >= _heroAction.recommendGroup.Length)
            {
                heroAttribute.actionCard.recommend = 0;
            }
            else if (!_recommendRows[heroAttribute.actionCard.recommend].IsUnlock())
            {
                heroAttribute.actionCard.recommend = 0;
            }
            if (heroAttribute.actionCard.recommend < _heroAction.recommendGroup.Length && !_recommendRows[heroAttribute.actionCard.recommend].Equals(_lastRecommendRows))
            {
                if (_lastRecommendRows)
                {
                    _lastRecommendRows.GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._选择菜单__焦点离开);
                }
                _lastRecommendRows = _recommendRows[heroAttribute.actionCard.recommend];
                if (_lastRecommendRows.IsUnlock())
                {
                    _lastRecommendRows.GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._选择菜单__已解锁);
                }
                else
                {
                    _lastRecommendRows.GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._选择菜单__未解锁);
                }
                _lastRecommendRows.GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._选择菜单__焦点进入);
            }
        }
    }
    public SkillRecommendRow lastRecommendRows
    {
        get { return _lastRecommendRows;}
    }
    public int lastValidViewRecommendIndex()
    {
        return _lastValidViewRecommendIndex;
    }
    /// <summary>
    /// Spawns the purchase box for the viewed row; the box gets this component and
    /// _viewRecommendIndex, not the saved recommend.
    /// </summary>
    public void ShowBuyWindow()
    {
        GameObject gs = GameObject.Instantiate(_购买窗口资源);
        var mgsBuyRecommend = gs.GetComponent<MgsBuyRecommend>();
        mgsBuyRecommend._title.text = "购买";
        mgsBuyRecommend._info.text = string.Empty;
        mgsBuyRecommend._skillRecommend = this;
        mgsBuyRecommend._selectIndex = _viewRecommendIndex;
    }

    /// <summary>
    /// Touch passes a null eventData, which is not read here. Both branches store the row's index
    /// and refresh focus and preview; only the trigger sent to the row differs. The price shown
    /// afterwards is 0 for a fully unlocked row.
    /// </summary>
    public void OnPointerClick(SkillRecommendRow skillRecommendRow, PointerEventData eventData)
    {
        if (skillRecommendRow.IsUnlock())
        {
            _viewRecommendIndex = skillRecommendRow._index;
            RefurbishSelect();
            PlayerView();
            skillRecommendRow.GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._连招技能__选择的推荐组_已解锁);
        }
        else
        {
            _viewRecommendIndex = skillRecommendRow._index;
            RefurbishSelect();
            PlayerView();
            skillRecommendRow.GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._连招技能__选择的推荐组_未解锁);
        }
        int value = GetUnlockValue();
        SkillSystem.single.ShowBuyValue(value);
    }

    /// <summary>
    /// Sums the cap of each id in the viewed group that the hero has not unlocked. For example,
    /// caps 10, 20 and 30 with the 20 one unlocked give 40. Returns 0 when there is no hero
    /// attribute.
    /// </summary>
    int GetUnlockValue()
    {
        GameDataSave.HeroAttribute heroAttribute = GameDataSave.currPlayerData.GetPlayerHeroAttribute();
        if (heroAttribute != null)
        {
            ActionSystemData.HeroAction actionItems = ActionSystemData.GetHeroActionForHeroNameSid(heroAttribute.sid);
            int[] actionIds = actionItems.recommendGroup[_viewRecommendIndex]._actionId;
            int cap = 0;
            for (int i = 0; i != actionIds.Length; i++)
            {

                ActionSystemData.ActionItem item = actionItems.GetActionItem(actionIds[i]);
                if (item != null && !heroAttribute.actionCard.IsUnlock(actionIds[i]))
                {
                    // Ids with no action item add nothing to the price.
                    cap += item.cap;
                }
            }
            return cap;
        }
        return 0;
    }

    /// <summary>
    /// Writes the viewed group's ids into UAiAtionViewPlay.s_viewAtion in order, so that array
    /// needs room for every id.
    /// </summary>
    public void PlayerView()
    {
        GameDataSave.HeroAttribute heroAttribute = GameDataSave.currPlayerData.GetPlayerHeroAttribute();
        if (heroAttribute != null && _heroAction.recommendGroup.Length != 0 && _recommendRows.Length > 0)
        {
            if (_viewRecommendIndex >= _heroAction.recommendGroup.Length)
            {
                _viewRecommendIndex = 0;
            }
            ActionSystemData.HeroAction actionItems = ActionSystemData.GetHeroActionForHeroNameSid(heroAttribute.sid);
            int[] actionIds = actionItems.recommendGroup[_viewRecommendIndex]._actionId;
            for (int i = 0; i != actionIds.Length; i++)
            {
                UAiAtionViewPlay.s_viewAtion[i] = actionIds[i];
                // Resets s_singleAtionId, which SkillCard clicks set to a card's id, to -1. The 更新
                // trigger below fires once per id, so a five-id group fires it five times.
                UAiAtionViewPlay.s_singleAtionId= -1;
                //随机动作的刷新
                SkillSystem.single._viewHeroAi.Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__更新);
            }
        }
    }
    void Update()
    {
    }
}
