/*
 * Drives one equipment slot in the hero equip list. It opens a purchase window that points back to
 * this slot, and BuyOk unlocks and saves the equip. Start fires display triggers based on the
 * equip's unlock type.
 */
using UnityEngine;
using UnityEngine.UI;
using KopiLua;	
public class HeroInfoEquipItem : MonoBehaviour
{	
	public GameObject _购买窗口资源;
	public GameObject _未允许购买窗口资源;
	
	[HideInInspector]
	public GameDataSave.HeroEquipA _heroEquip;
	[HideInInspector]
	public SelectMenuItem _selectMenuItem;
	public Image _icon;
	public Text _num;
	public Text _名字;
	public Text _描述;
	
	public void OpenBuyWindow()
	{		
		if(_heroEquip == null){
			return;	
		}
		
		// The definition is looked up by the saved record's sid to get the sprite and unlock
		// value.
		GameDataSave.HeroEquip equip = PlayerHeroData.single.GetHeroEquipsForEquipsSid(_heroEquip.sid);
		
		GameObject t = Instantiate(_购买窗口资源) as GameObject;
		MgsBuyWeapon mgsBuyWeapon = t.GetComponent<MgsBuyWeapon>();
		mgsBuyWeapon._heroEquip = _heroEquip;
		// The window keeps this slot so it can call BuyOk back after a purchase.
		mgsBuyWeapon._heroInfoEquipItem = this;
		if(mgsBuyWeapon._weapons != null){
			Sprite sprite = equip.spriteFile.GetSprite();
			for(int i = 0; i != mgsBuyWeapon._weapons.Length;++i){
				mgsBuyWeapon._weapons[i].sprite = sprite;
			}
		}
		mgsBuyWeapon._title.text = "购买";
		mgsBuyWeapon._info.text= equip._解锁._value.ToString();
	}
	
	public void BuyOk()
	{				
		_heroEquip.unlock = true;
		
		// Reselects the slot so the menu reacts to the new unlock state before saving.
		_selectMenuItem.GetSelectMenu2().ChangeSelect(_selectMenuItem);	

		GameDataSave.SaveAll();
	}
	
	public void SelectMy()
	{
		_selectMenuItem.GetSelectMenu2().ChangeSelect(_selectMenuItem);	
	}
	
	public void _已解锁显示()
	{
		_num.text = string.Empty;
	}
	
	private void Awake()
	{
		// Cached in Awake so _selectMenuItem is set before another component's Start reads it.
		_selectMenuItem = GetComponent<SelectMenuItem>();
	}
	
	private void Start()
	{
		if(_heroEquip != null){
			GameDataSave.HeroEquip equip = PlayerHeroData.single.GetHeroEquipsForEquipsSid(_heroEquip.sid);	
			if(equip._解锁._type == GameDataSave.UnlockType._解锁显示){
				GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._解锁英雄__盖瓶显示, null);
			}
			if(equip._解锁._type == GameDataSave.UnlockType._水晶){
				GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._解锁英雄__水晶显示, null);
			}
		}
	}
}
