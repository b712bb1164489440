/*
 * Unlocks every equipment item listed in a HeroInfoEquip for the current hero, paid for with _所需水晶
 * from GameDataSave.currSj. Start closes through _eventAi when nothing is still locked. BuyAll
 * checks and deducts the cost, unlocks each item, then fires a done or shortfall event. An unlock
 * either flips an existing locked entry or creates a new unlocked one from the hero definition,
 * then tells the item's UnityAI to show it as unlocked and refresh.
 */
using UnityEngine;

public class ZSS解锁所有武器 : MonoBehaviour
{
	//全部解锁下来，--将这些代码定制到UI上面来--
	public HeroInfoEquip _heroInfoEquip;
	public int _所需水晶;
	public UnityAI _eventAi;
	void Start ()
	{
		if (HasLock () == false) {
			_eventAi.Trigger (GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__关闭, null);
			return;
		}
       
	}

	// Update is called once per frame
	void Update ()
	{

	}

	bool HasLock ()
	{
		for (int i = 0; i != _heroInfoEquip._heroInfoEquipItem.Length; i++) {
			int playId = _heroInfoEquip._heroInfoEquipItem [i]._heroEquip.sid;
	
			// An item counts as locked if the hero has no entry for it, or if its entry is not
			// unlocked; the first such item returns true.
			GameDataSave.HeroAttribute play = GameDataSave.currPlayerData.GetPlayerHeroAttribute ();

			GameDataSave.HeroEquipA playEquip = play.GetEquip (playId);
			if (playEquip == null) {
				return true;
			} else if (playEquip.unlock == false) {
				return true;
			}
		}
		return false;
	}

	public void BuyAll ()
	{
		if (GameDataSave.currSj >= _所需水晶) {
			// The full cost is deducted once, before the per-item unlocks run.
			GameDataSave.currSj -= _所需水晶;

			for (int i = 0; i != _heroInfoEquip._heroInfoEquipItem.Length; i++) {
				Unlock (_heroInfoEquip._heroInfoEquipItem [i], _heroInfoEquip._heroInfoEquipItem [i]._heroEquip.sid);
			}
			_eventAi.Trigger (GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__完成, null);
			
		}else{
			_eventAi.Trigger (GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__水晶不足, null);
		}
	}

	void Unlock (HeroInfoEquipItem heroInfoEquipItem,int heroEquipId)
	{
		//应该播放者的装备列表，而不是模板
		GameDataSave.HeroEquip unitEquip = PlayerHeroData.single.GetHeroEquipsForEquipsSid (heroEquipId);
		int unitId = heroEquipId;
		GameDataSave.HeroAttribute _playerAttribute = GameDataSave.currPlayerData.GetPlayerHeroAttribute();
		GameDataSave.HeroEquipA unitEquipA = _playerAttribute.GetEquip (unitId);
		if (unitEquipA == null) {
			// A missing entry is created only if the equipment template exists and its unlock rule
			// allows it; otherwise the item stays as is and no UI event fires.
			if (unitEquip != null && unitEquip._解锁.allowUnlock ()) {//要求英雄先解锁才能掌握装备--
				if (_playerAttribute != null) {
					PlayerHeroData.HeroDefine heroDef = PlayerHeroData.single.GetHeroDefineForNameSid (_playerAttribute.sid);
					GameDataSave.HeroEquipA playEquipments = heroDef.CreateEquipsA (heroEquipId);//创建
					playEquipments.unlock = true;
					// hEquip is passed by ref, so the hero's array field itself is updated to hold
					// the new entry.
					DataArray.Add<GameDataSave.HeroEquipA> (ref _playerAttribute.hEquip, playEquipments);
					heroInfoEquipItem.GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.UI,ThreadDefine.TriggerSelect._选择菜单__已解锁,null);
					heroInfoEquipItem.GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.UI,ThreadDefine.TriggerSelect._选择菜单__刷新,null);
				}
			}
		} else if(unitEquipA.unlock == false) {
			unitEquipA.unlock = true ;
			heroInfoEquipItem.GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.UI,ThreadDefine.TriggerSelect._选择菜单__已解锁,null);
			heroInfoEquipItem.GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.UI,ThreadDefine.TriggerSelect._选择菜单__刷新,null);
		}
	}
}
