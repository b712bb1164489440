/*
 * Shows a purchase dialog for one recommended skill group of the current hero. Start totals the
 * cap price of the group's still-locked actions into _buyCap, fills each card, and colours the
 * total by whether the player can afford it. Update sends affordability events again only when
 * that state flips. Buy unlocks the group, charges _buyCap, records the chosen group, saves, and
 * refreshes an attached SkillRecommend panel, marking the rows that were newly unlocked.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using static GameEnum;
using static ThreadDefine;

public class MgsBuyRecommend : MessageBoxUI {
	//未足够钱
	[HideInInspector]
	public Color _未足够钱;
	//已足够钱
	public Color _已足够钱;

	public GameObject _cardRes;
	public RectTransform _cardPos;
	public MgsBuyRecommendCard[] _card;

	public Text _总计;

	[HideInInspector]
	public SkillRecommend _skillRecommend;

	/// <summary>
	/// Index into the hero's recommendGroup. It picks which group is priced and bought, and it is
	/// stored as the hero's recommend choice on purchase.
	/// </summary>
	public int _selectIndex = 0;

	//基础价格
	private int _buyCap = 0;
	private bool _init = false;
    /// <summary>
    /// _last holds the affordability state Update last reported, so its events fire once per
    /// change.
    /// </summary>
    private bool _last = false;
	// Use this for initialization
	void Start ()
    {
        // This guard lets Buy call Start: a second call returns at once, so _buyCap is not summed
        // twice.
        if (_init) return;
        _init = true;

		_eventAI = GetComponent<UnityAI>();

		GameDataSave.HeroAttribute		heroState		= GameDataSave.currPlayerData.GetPlayerHeroAttribute ();
		ActionSystemData.HeroAction heroAction		= ActionSystemData.GetHeroActionForHeroNameSid (heroState.sid);
		int[] actionIds					= heroAction	.recommendGroup[_selectIndex]._actionId;

		if (heroState != null)
		{
			for (int i = 0 ; i != actionIds.Length ; i++)
			{
				ActionSystemData.ActionItem result = heroAction.GetActionItem (actionIds[i]);
				
				// Actions already unlocked show a price of 0 and add nothing. For example, if
				// locked actions cost 100 and 200 and a third is unlocked, the total is 300.
				if(heroState.actionCard.IsUnlock(actionIds[i]))
				{
					_card[i]._view.sprite = result.view;
					_card[i]._cap.text = "0";
				}
				else
				{
					_card[i]._view.sprite = result.view;
					_card[i]._cap.text = result.cap.ToString ();
					
					_buyCap += result.cap;
				}
			}
		}

		if (_buyCap <= GameDataSave.currCap)
		{
			_总计.color = _已足够钱;
			GetComponent<UnityAI>().Trigger(TriggerSource.UI , TriggerSelect._事件触发__满足 ,DataList.singleton);
		}
		else
		{
			_总计.color = _未足够钱;
			GetComponent<UnityAI>().Trigger(TriggerSource.UI , TriggerSelect._事件触发__不足 ,DataList.singleton);
		}
		_总计.text = _buyCap.ToString ();
	}

	void Update()
	{
		if (_buyCap <= GameDataSave.currCap)
		{
            if (!_last)
            {
                _last = true;
                _总计.color = _已足够钱;
                GetComponent<UnityAI>().Trigger(TriggerSource.UI, TriggerSelect._事件触发__满足, DataList.singleton);
            }
		}
		else
		{
            if (_last)
            {
                _last = false;
                _总计.color = _未足够钱;
                GetComponent<UnityAI>().Trigger(TriggerSource.UI, TriggerSelect._事件触发__不足, DataList.singleton);
            }
		}
	}

	public void Buy()
	{
		Start ();
		if (_buyCap <= GameDataSave.currCap)
		{
			GameDataSave.HeroAttribute		heroState		= GameDataSave.currPlayerData.GetPlayerHeroAttribute ();
			ActionSystemData.HeroAction heroAction		= ActionSystemData.GetHeroActionForHeroNameSid (heroState.sid);
			int[] actionIds					= heroAction	.recommendGroup[_selectIndex]._actionId;
			
			//记下一个解锁列表，让技能列表刷新
			List<int> resault = new List<int>();

			for (int i = 0 ; i != actionIds.Length ; i++)
			{
				// AddUnlockId returning true marks a newly unlocked action. Its position i in the
				// group is kept so the matching row can be marked.
				if(GameDataSave.currPlayerData.GetPlayerHeroAttribute().actionCard.AddUnlockId(actionIds[i]))
				{
					resault.Add(i);
				}
			}

			GameDataSave.currCap -= _buyCap;
			
			heroState.actionCard.recommend = _selectIndex;
			
			GameDataSave.SaveAll ();

			if(_skillRecommend)
			{
				// Refurbish runs before the new-unlock events are sent to the chosen group's rows,
				// which are indexed by position in the group.
				_skillRecommend.Refurbish();

				for (int i = 0 ; i != resault.Count ; i++)
				{
					_skillRecommend._recommendRows[_selectIndex]._rows[resault[i]].GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.UI , TriggerSelect._连招技能__新解锁 , DataList.singleton);
				}
			}

			GameDataSave.currPlayerData._achievementes [22]._计数 ++;
			
			GetComponent<UnityAI>().Trigger(TriggerSource.UI , ThreadDefine.TriggerSelect._窗口消息__确认,DataList.singleton);
			
			if(_skillRecommend)
			{
				_skillRecommend.PlayerView();
				_skillRecommend.Refurbish();
			}
		}
		else
		{
			// When the player cannot afford it, nothing is unlocked or charged and only the
			// shortage event is sent.
			GetComponent<UnityAI>().Trigger(TriggerSource.Event , ThreadDefine.TriggerSelect._解锁英雄__盖瓶不足 , DataList.singleton);
		}
	}
}
