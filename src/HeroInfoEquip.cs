/*
 * Lists the current hero's equipment in a scrollable select menu and shows whether each piece is
 * unlocked. When the selection changes, it records the chosen equipment and switches the hero's
 * form to match. Update polls two cached values: the hero sid and the instance id of the selected
 * menu item. UpdateSelectHero rebuilds the slots when the sid cache misses, and UpdateInfo runs
 * when the selection cache misses. Refresh clears both caches, which forces both to run at once.
 */
using UnityEngine;
using UnityEngine.UI;
using KopiLua;	
public class HeroInfoEquip : MonoBehaviourInput
{
	
	public SelectMenu2 _selectMenu;
	public Scrollbar _horizontal;
	public HeroInfoEquipItem[] _heroInfoEquipItem;	
	public Transform[] _equipNode;	
	private PlayerHeroData.HeroDefine _heroDefine;
	public RectTransform _content;
	
	/// <summary>
	/// Cache keys for change detection; -1 never matches, so it forces a refresh.
	/// </summary>
	private int _lastSelectInfo = -1;
	private int _lastSelectHeroSid = -1;
	private void Start()
	{		
		_heroDefine = PlayerHeroData.single.GetHeroDefineForNameSid(GameDataSave.currPlayerData._heroSid);		
		UpdateSelectHero();
	}
	
	private void Update()
	{
		if(_heroDefine == null){
			return;
		}
		// _heroDefine is only assigned in Start, so this fires on the first Update and again after
		// each Refresh.
		if(_heroDefine.sid != _lastSelectHeroSid){
			_lastSelectHeroSid = _heroDefine.sid;
			if(_heroDefine != null){
				UpdateSelectHero();	
				// Clearing the selection key makes UpdateInfo run for whatever item the rebuild
				// selected.
				_lastSelectInfo = -1;					
			}
		}
		
		if(_selectMenu != null && _selectMenu.current != null){
			// The instance id identifies the selected menu item, so a new id means the user moved
			// the selection.
			int t = _selectMenu.current.GetInstanceID();
			if(t != _lastSelectInfo){
				_lastSelectInfo = t;
				UpdateInfo();
			}
		}
	}
	
	
	private void UpdateSelectHero()
	{
		GameDataSave.HeroAttribute heroAttribute = GameDataSave.currPlayerData.GetHeroAttributeForSid(_heroDefine.sid);
		int index = 0;		
		// Hides every slot and blocks its selection first, so slots past the hero's equip count
		// stay hidden; _heroInfoEquipItem must be at least as long as _equipNode.
		for(int i = 0; i != _equipNode.Length;++i){
			_equipNode[i].gameObject.SetActive(false);		
			if(_heroInfoEquipItem[i]._selectMenuItem != null){
				_heroInfoEquipItem[i]._selectMenuItem._禁止选择 = true;
			}
		}
		
		if(_heroDefine != null){
			int length = Mathf.Min(_heroInfoEquipItem.Length, _heroDefine.equips.Length);
			
			// Needs at least one equip, since the last visible node sizes the scroll content.
			RectTransform lastRectTransform = _equipNode[length-1].GetComponent<RectTransform>();
			
			// Content width reaches half the last node's width past its anchored x, plus 20: x 500
			// and width 100 give 570.
			float sizeDeltaX = lastRectTransform.anchoredPosition.x + lastRectTransform.sizeDelta.x/2f + 20f;
			
			_content.sizeDelta = new Vector2(sizeDeltaX, _content.sizeDelta.y);
			
			for(int i = 0; i != length; ++i){
				_equipNode[i].gameObject.SetActive(true);	
				if(_heroInfoEquipItem[index]._icon != null){
					_heroInfoEquipItem[index]._icon.sprite = _heroDefine.equips[i].spriteFile.GetSprite();
				}
				_heroInfoEquipItem[index]._num.text = _heroDefine.equips[i]._解锁._value.ToString();
				_heroInfoEquipItem[index]._名字.text = _heroDefine.equips[i]._名字;
				_heroInfoEquipItem[index]._描述.text = _heroDefine.equips[i]._描述;
				
				_heroInfoEquipItem[index]._heroEquip = null;
				if(heroAttribute != null){
					// The saved equip record stays null when the hero has no saved attribute, and
					// the slot is then shown as locked.
					_heroInfoEquipItem[index]._heroEquip = heroAttribute.GetEquip(_heroDefine.equips[i].sid);
				}
				if(_heroInfoEquipItem[index]._selectMenuItem != null){
					_heroInfoEquipItem[index]._selectMenuItem._禁止选择 = false;
				}
				
				if(_heroInfoEquipItem[index]._heroEquip != null && _heroInfoEquipItem[index]._heroEquip.unlock){
					if(_heroInfoEquipItem[index]._selectMenuItem != null){
						_heroInfoEquipItem[index]._selectMenuItem.GetComponent<UnityAI>().Trigger(	GameEnum.TriggerSource.Event,
												                                                                                                          ThreadDefine.TriggerSelect._选择菜单__已解锁,
												                                                                                                          null
												                                                                                                        );	
					}					
				}else{
					if(_heroInfoEquipItem[index]._selectMenuItem != null){
						_heroInfoEquipItem[index]._selectMenuItem.GetComponent<UnityAI>().Trigger(	GameEnum.TriggerSource.Event,
												                                                                                                          ThreadDefine.TriggerSelect._选择菜单__未解锁,
												                                                                                                          null
												                                                                                                        );	
					}
				}
				index++;
			}	
		}
		
		if(heroAttribute != null && heroAttribute.hEquip != null){
			bool isExist = false;
			for(int i = 0; i != _heroInfoEquipItem.Length;++i){
				// Restores the previously chosen equip and scrolls to it: with 5 items, item 2
				// gives a scrollbar value of 0.5.
				if(_heroInfoEquipItem[i]._heroEquip != null && _heroInfoEquipItem[i]._heroEquip.sid == heroAttribute.equipSid){
					_selectMenu.current = _heroInfoEquipItem[i]._selectMenuItem;
					_horizontal.value = (float)i/(float)(_heroInfoEquipItem.Length-1);
					isExist = true;
					break;
				}
			}
			// Falls back to the first item when no slot holds the saved equip.
			if(!isExist){
				_selectMenu.current = _heroInfoEquipItem[0]._selectMenuItem;	
			}			
			_selectMenu.RefreshSelect();	
		}else{
			_selectMenu.current = _heroInfoEquipItem[0]._selectMenuItem;
			_selectMenu.ReSelect();	
		}
	}
	
	private void UpdateInfo()
	{
		GameDataSave.HeroAttribute heroAttribute = GameDataSave.currPlayerData.GetHeroAttributeForSid(_heroDefine.sid);
		HeroInfoEquipItem heroInfoEquipItem = _selectMenu.current.GetComponent<HeroInfoEquipItem>();
		// Only slots with a saved equip record change anything.
		if(heroInfoEquipItem._heroEquip != null){
			if(heroAttribute != null){
				heroAttribute.equipSid = heroInfoEquipItem._heroEquip.sid;
			}
			// Sends the base form trigger first, then the trigger offset from _角色形态__无 by the
			// equip's triggerType.
			HeroSelect.single.currentHero.Trigger(GameEnum.TriggerSource.UI, ThreadDefine.TriggerSelect._角色形态__原形, null);	
			HeroSelect.single.currentHero.Trigger(GameEnum.TriggerSource.UI, ThreadDefine.TriggerSelect._角色形态__无 + heroInfoEquipItem._heroEquip.triggerType, null);			
		}
	}
	
	public override void Input(InputControlService.InputCode inputCode)
	{
		// A presses are swallowed when the current hero has no definition or no saved attribute;
		// all other input goes to the menu.
		if(inputCode == InputControlService.InputCode.A 
			|| inputCode == InputControlService.InputCode.A_Up
			){
			PlayerHeroData.HeroDefine heroDefine = HeroSelect.single.currentHeroDefine;
            if(heroDefine == null){
				return;
			}
			GameDataSave.HeroAttribute heroAttribute = GameDataSave.currPlayerData.GetHeroAttributeForSid(heroDefine.sid);
			if(heroAttribute == null){
				return;	
			}
		}
		_selectMenu.PushInput(inputCode);
	}
	
	public void Refresh()
	{
		_lastSelectHeroSid = -1;
		_lastSelectInfo = -1;
		
		// Calls Update directly so the rebuild happens now, not on the next frame.
		Update();
	}
	
	public void NewOpenEffect()
	{
		int indexCount = 0;
		// Stops at the first inactive item, so indexCount is the last active one before it: items
		// 0–3 active and 4 inactive give 3.
		for(int i = 0; i != _heroInfoEquipItem.Length;++i){
			if(_heroInfoEquipItem[i].gameObject.activeSelf == false){
				break;
			}
			indexCount = i;
		}
		
		UnityAI unityAI = _heroInfoEquipItem[indexCount].transform.GetComponent<UnityAI>();
		if(unityAI != null){
			unityAI.Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._英雄选择__新解锁装备, null);
		}		
	}
}
