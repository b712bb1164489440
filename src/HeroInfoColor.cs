/*
 * Shows the color choices of the hero picked in HeroSelect and applies the chosen one. Update
 * polls every frame: a change of hero sid rebuilds the color slots and resets the selection
 * tracker, and a change of the focused menu item, compared by instance ID, saves the color and
 * triggers it on the hero. Input is forwarded to the SelectMenu.
 */
using UnityEngine;

public class HeroInfoColor : MonoBehaviourInput {

	public HeroSelect _heroSelect;
	public SelectMenu _selectMenu;
	public HeroInfoColorItem[] _heroInfoColorItem;

	/// <summary>
	/// Both trackers start at -1 so the first frame with a hero and a focused item runs both
	/// updates.
	/// </summary>
	int _lastSelectInfo = -1;
	int _lastSelectHeroSid = -1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		PlayerHeroData.HeroDefine heroDefine = _heroSelect.currentHeroDefine;
		if(heroDefine == null)
			return;
		
		if(heroDefine.sid != _lastSelectHeroSid)
		{
			_lastSelectHeroSid = heroDefine.sid;
			if(heroDefine != null){
				UpdateSelectHero();
				// Reset so UpdateInfo runs for the selection made by the rebuild, even if the same
				// item stays focused.
				_lastSelectInfo = -1;
			}
		}
		
		if(_selectMenu != null && _selectMenu.current != null){
			int currentHashCode = _selectMenu.current.GetInstanceID();
			if(currentHashCode != _lastSelectInfo)
			{
				_lastSelectInfo = currentHashCode;
				UpdateInfo();
			}
		}
	}

	void UpdateSelectHero()
	{
		PlayerHeroData.HeroDefine heroDefine = _heroSelect.currentHeroDefine;
		GameDataSave.HeroAttribute heroAttribute = GameDataSave.currPlayerData.GetHeroAttributeForSid(heroDefine.sid);
		
		int line = 0;
		// Every slot is hidden and blocked first, so slots not filled below stay off.
		for(int i = 0 ; i != _heroInfoColorItem.Length ; i ++ )
		{
			_heroInfoColorItem[i].gameObject.SetActive(false);
			if(_heroInfoColorItem[i]._selectMenuItem != null) {
				_heroInfoColorItem[i]._selectMenuItem._禁止选择 = true;
			}
		}

		if(heroAttribute != null)
		{
			if(heroAttribute != null && heroAttribute.hColor != null)
			{
				for(int i = 0 ; i != heroAttribute.hColor.Length ; i ++ )
				{
					if(heroAttribute.hColor[i].unlock)
					{
						_heroInfoColorItem[line]._colorImage.color = heroAttribute.hColor[i].color;
						_heroInfoColorItem[line]._heroColor = heroAttribute.hColor[i];

						if(_heroInfoColorItem[i]._selectMenuItem != null) {
							_heroInfoColorItem[line]._selectMenuItem._禁止选择 = false;
						}

						_heroInfoColorItem[line].gameObject.SetActive(true);
					}
					// line advances for every color, locked or not, so color i always maps to slot
					// i and locked colors leave their slot hidden.
					line ++;
				}
			}
		}else{
			for(int i = 0 ; i != heroDefine.color.Length ; i ++ )
			{
				if(heroDefine.color[i].unlock)
				{
					_heroInfoColorItem[line]._colorImage.color = heroDefine.color[i].color;
					_heroInfoColorItem[line]._heroColor = heroDefine.color[i];
					// Without a saved record, unlocked colors are shown but stay blocked from
					// selection.
					_heroInfoColorItem[line]._selectMenuItem._禁止选择 = true;

					_heroInfoColorItem[line].gameObject.SetActive(true);
				}
				line ++;
			}
		}

		if(heroAttribute != null && heroAttribute.hColor != null){
			bool find = true;
			for(int i = 0 ; i != _heroInfoColorItem.Length ; i ++ )
			{
				// Focuses the slot whose color sid matches the saved colorSid, falling back to
				// slot 0.
				if(_heroInfoColorItem[i]._heroColor.sid == heroAttribute.colorSid){
					_selectMenu.current = _heroInfoColorItem[i]._selectMenuItem;
					find = false;
					break;
				}
			}
			if(find)
			{
				_selectMenu.current = _heroInfoColorItem[0]._selectMenuItem;
			}
			_selectMenu.RefreshSelect();
		}else{
			_selectMenu.current = _heroInfoColorItem[0]._selectMenuItem;
			_selectMenu.ReSelect();
		}
	}
	void UpdateInfo(){
		PlayerHeroData.HeroDefine heroDefine = _heroSelect.currentHeroDefine;
		if(heroDefine == null)
			return;

		GameDataSave.HeroAttribute heroAttribute = GameDataSave.currPlayerData.GetHeroAttributeForSid(heroDefine.sid);
		HeroInfoColorItem heroInfoColorItem = _selectMenu.current.GetComponent<HeroInfoColorItem>();
		if(heroInfoColorItem._heroColor != null)
		{
			if(heroAttribute != null){
				heroAttribute.colorSid = heroInfoColorItem._heroColor.sid;
			}
			_heroSelect.currentHero.Trigger(GameEnum.TriggerSource.UI , ThreadDefine.TriggerSelect._角色颜色__原色);
			// Fires the base color trigger, then the trigger offset from it by the color's
			// triggerType: triggerType 2 fires the value two past the base.
			_heroSelect.currentHero.Trigger(GameEnum.TriggerSource.UI , ThreadDefine.TriggerSelect._角色颜色__原色 + heroInfoColorItem._heroColor.triggerType);
		}
	}

	public void Refresh(){
		// Makes the next comparisons see a change and runs Update at once.
		_lastSelectHeroSid = -1;
		_lastSelectInfo = -1;
		Update();
	}

	#region Input
	public override void Input(InputControlService.InputCode inputCode){
		_selectMenu.PushInput(inputCode);
	}
	#endregion
	public void NewOpenEffect(){
		int lastActiveIndex = 0;
		// Finds the last slot of the leading run of active slots: with slots 0 to 2 active and 3
		// hidden it picks 2, and it stays at 0 when slot 0 is hidden.
		for(int i = 0 ; i != _heroInfoColorItem.Length ; i ++ )
		{
			if(!_heroInfoColorItem[i].gameObject.activeSelf)
				break;
			lastActiveIndex = i;
		}
		UnityAI unityAI = _heroInfoColorItem[lastActiveIndex].transform.GetComponent<UnityAI>();
		if(unityAI != null)
		{
			unityAI.Trigger(GameEnum.TriggerSource.Event , ThreadDefine.TriggerSelect._英雄选择__新解锁装备);
		}
	}
}
