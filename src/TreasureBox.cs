/*
 * Runs a two-step gift-box reward for the hero select screen. CalculateGiftResult rolls a reward:
 * for each unlocked hero not marked dontRandomUnlock it gathers possible rewards and picks one at
 * random, then picks one of those per-hero picks. It stores the result in _openBox and shows its
 * sprite. ApplyGiftResult then spends one gift from GameDataSave.currPlayerData._gift and grants
 * the stored reward. Start hides the box when no gifts remain.
 */
using UnityEngine;
using System.Collections.Generic;
using static GameEnum;
using ActionCode;
using static ThreadDefine;

public class TreasureBox : MonoBehaviour {

	/// <summary>
	/// Added to the saved gift count on every Start.
	/// </summary>
	public int testTreasureBox;
	public Transform _UI;
	public HeroSelect _heroSelect;
	public float _waitOpenTreasureBox = 0;
	public HeroInfoEquip _heroInfoEquip;
	public HeroInfoColor _heroInfoColor;

	public SpriteRenderer _treasureBoxEffect;

	/// <summary>
	/// A rolled reward: its kind plus the hero sid it targets. Capacity rewards carry a sid too.
	/// </summary>
	public class TBox{
		public TreasureBox.TEnum tEnum;
		public int sid;
	}

	/// <summary>
	/// Cap100, Cap200 and Cap500 add that amount to GameDataSave.currCap.
	/// </summary>
	public enum TEnum{
		Unlcok,
		Equip,
		Color,
		Level ,
		Cap100,
		Cap200,
		Cap500,
		AddBottle,
	}

	/// <summary>
	/// Set by OpenTreasureBox and read by ApplyGiftResult; it stays set after applying.
	/// </summary>
	private TBox _openBox = null;

	void Awake()
	{
	}
	// Use this for initialization
	void Start () {
		GameDataSave.currPlayerData._gift += testTreasureBox;
		if(GameDataSave.currPlayerData._gift>0){
			if(_UI!=null){
				_UI.gameObject.SetActive(true);
				UnityAI ai = GetComponent<UnityAI>();
				if(ai!=null){
				}
			}
		}else{
			// With no gifts the whole box object is deactivated.
			gameObject.SetActive(false);
		}
	}
	
	public int GetGiftCount()
	{
		return GameDataSave.currPlayerData._gift;
	}

	public void SetGiftCount(int count)
	{
		GameDataSave.currPlayerData._gift = count;
	}

	public void CalculateGiftResult()
	{
		OpenTreasureBox();
	}
	
	/// <summary>
	/// Does nothing until a roll has stored _openBox. The gift count is decremented before the
	/// reward is granted, with no lower-bound check here.
	/// </summary>
	public void ApplyGiftResult()
	{
		if(_openBox!=null){
			GameDataSave.currPlayerData._gift--;
			switch (_openBox.tEnum) {
			case TEnum.Unlcok:
				UnlockHero(_openBox);
				_heroSelect.SelectTo(_openBox.sid, true);
				_heroSelect.RefreshHeroInfo();
				break;
			case TEnum.Equip:
				EquipHero(_openBox);
				_heroSelect.RefreshHeroInfo();
				_heroInfoEquip.NewOpenEffect();
				break;
			case TEnum.Color:
				ColorHero(_openBox);
				_heroSelect.RefreshHeroInfo();
				_heroInfoColor.NewOpenEffect();
				break;
			case TEnum.Level:
				LevelHero(_openBox);
				_heroSelect.SelectTo(_openBox.sid, true);
				break;
			case TEnum.Cap100:
				GameDataSave.currCap += 100;
				break;
			case TEnum.Cap200:
				GameDataSave.currCap += 200;
				break;
			case TEnum.Cap500:
				GameDataSave.currCap += 500;
				break;
			case TEnum.AddBottle:
				AddBottle(_openBox);
				_heroSelect.SelectTo(_openBox.sid, true);
				break;
			}
		}
	}

	/// <summary>
	/// Per hero, Equip is offered if hEquip exists and some defined equip is missing, and Color
	/// likewise. Level is offered if level is below levels.Length, and AddBottle if appendBottle is
	/// below 5. Cap100, Cap200 and Cap500 are always offered, so each unlocked hero has at least
	/// three candidates. Picking per hero first weights heroes equally: with two heroes holding 7
	/// and 3 candidates, the second hero's Cap100 has chance 1/2·1/3 = 1/6.
	/// </summary>
	private void OpenTreasureBox()
	{
		List<TBox> tboxList = new List<TBox>();
		for(int i = 0 ;i  !=PlayerHeroData.single._heroDefines.Length; ++i){
			if(!PlayerHeroData.single._heroDefines[i].dontRandomUnlock){
				List<TBox> tboxheroAdd = new List<TBox>();
				int sid = PlayerHeroData.single._heroDefines[i].sid;
				if(GameDataSave.currPlayerData.IsUnLock(sid)){
					PlayerHeroData.HeroDefine heroDef = PlayerHeroData.single._heroDefines[i];
					GameDataSave.HeroAttribute heroAttr = GameDataSave.currPlayerData.GetHeroAttributeForSid(heroDef.sid);
					if( heroAttr.hEquip!=null ){
						// At most one Equip entry per hero, added on the first missing equip.
						for(int n = 0; n!=heroDef.equips.Length; ++n){
							if(heroAttr.GetEquip(heroDef.equips[n].sid)==null){
								TBox tbox = new TBox();
								tbox.tEnum = TEnum.Equip;
								tbox.sid = sid;
								tboxheroAdd.Add(tbox);
								break;
							}
						}
					}
					if( heroAttr.hColor!=null){
						for(int n = 0; n!=heroDef.color.Length; ++n){
							if(heroAttr.GetColor(heroDef.color[n].sid)==null){
								TBox tbox = new TBox();
								tbox.tEnum = TEnum.Color;
								tbox.sid = sid;
								tboxheroAdd.Add(tbox);
								break;
							}
						}
					}

					if(heroAttr.level<heroDef.levels.Length){
						TBox tbox = new TBox();
						tbox.tEnum = TEnum.Level;
						tbox.sid = sid;
						tboxheroAdd.Add(tbox);
					}
					if(heroAttr.appendBottle<5){
						TBox tbox = new TBox();
						tbox.tEnum = TEnum.AddBottle;
						tbox.sid = sid;
						tboxheroAdd.Add(tbox);
					}
					TBox tbox2 = new TBox();
					tbox2.tEnum = TEnum.Cap100;
					tbox2.sid = sid;
					tboxheroAdd.Add(tbox2);
					tbox2 = new TBox();
					tbox2.tEnum = TEnum.Cap200;
					tbox2.sid = sid;
					tboxheroAdd.Add(tbox2);
					tbox2 = new TBox();
					tbox2.tEnum = TEnum.Cap500;
					tbox2.sid = sid;
					tboxheroAdd.Add(tbox2);
				}
				if(tboxheroAdd.Count>0){
					// Int Random.Range excludes the upper bound, so r is always a valid index.
					int r = Random.Range(0,tboxheroAdd.Count);
					tboxList.Add(tboxheroAdd[r]);
				}
			}
		}
		// With no candidates, _openBox keeps its previous value.
		if(tboxList.Count>0){
			int inx = Random.Range(0,tboxList.Count);
			TBox tbox = tboxList[inx];
			_openBox = tbox;
			switch (tbox.tEnum) {
			case TEnum.Unlcok:
				_treasureBoxEffect.sprite = UnlockHeroBoxEffect(tbox);
				_heroSelect.SelectTo(_openBox.sid, true);
				break;
			case TEnum.Equip:
				_treasureBoxEffect.sprite = EquipHeroBoxEffect(tbox);
				_heroSelect.SelectTo(_openBox.sid, true);
				break;
			case TEnum.Color:
				_treasureBoxEffect.sprite = ColorHeroBoxEffect(tbox);
				_heroSelect.SelectTo(_openBox.sid, true);
				break;
			case TEnum.Level:
				_treasureBoxEffect.sprite = LevelHeroBoxEffect(tbox);
				_heroSelect.SelectTo(_openBox.sid, true);
				break;
			// Capacity and bottle rewards leave the selected hero unchanged here.
			case TEnum.Cap100:
				_treasureBoxEffect.sprite = Cap100Effect(tbox);
				break;
			case TEnum.Cap200:
				_treasureBoxEffect.sprite = Cap200Effect(tbox);
				break;
			case TEnum.Cap500:
				_treasureBoxEffect.sprite = Cap500Effect(tbox);
				break;
			case TEnum.AddBottle:
				_treasureBoxEffect.sprite = AddBottleEffect(tbox);
				break;
			}
		}
	}

	/// <summary>
	/// Creates a fresh attribute record and appends it to the saved heroes. It then updates the
	/// matching select entry, fires the new-unlock and unlocked triggers in that order, and resets
	/// the level to 0.
	/// </summary>
	private void UnlockHero(TBox tBox){
		PlayerHeroData.HeroDefine heroDef = PlayerHeroData.single.GetHeroDefineForNameSid(tBox.sid);
		if(heroDef!=null){
			GameDataSave.HeroAttribute heroAttr = PlayerHeroData.CreateHeroAttribute(tBox.sid);
			DataArray.Add(ref GameDataSave.currPlayerData._heroAttributes,heroAttr);

			//播放UI
			HeroSelect.HeroDataInfo heroInfo = _heroSelect.GetHeroDataInfo(tBox.sid);
			if(heroInfo!=null){		
				heroInfo.heroAttribute = heroAttr;
				heroInfo.GetUnityAI().Trigger(TriggerSource.UI,TriggerSelect._英雄选择__新解锁,null);
				heroInfo.GetUnityAI().Trigger(TriggerSource.UI,TriggerSelect._英雄选择__已解锁,null);
				heroInfo.SetLevel(0);
			}
		}
	}

	/// <summary>
	/// Unlocks the first missing equip in definition order, the same one EquipHeroBoxEffect showed
	/// if nothing changed in between.
	/// </summary>
	private void EquipHero(TBox tBox){
		GameDataSave.HeroAttribute heroAttr = GameDataSave.currPlayerData.GetHeroAttributeForSid(tBox.sid);
		PlayerHeroData.HeroDefine heroDef = PlayerHeroData.single.GetHeroDefineForNameSid(tBox.sid);
		for(int i = 0; i!=heroDef.equips.Length; ++i){
			GameDataSave.HeroEquipA equipA = heroAttr.GetEquip(heroDef.equips[i].sid);
			if(equipA==null){
				equipA = heroDef.CreateEquipsA(heroDef.equips[i].sid);
				equipA.unlock = true;
				DataArray.Add(ref heroAttr.hEquip,equipA);
				break;
			}
		}
		HeroSelect.HeroDataInfo heroInfo = _heroSelect.GetHeroDataInfo(tBox.sid);
		if(heroInfo!=null){
			heroInfo.GetUnityAI().Trigger(TriggerSource.UI,TriggerSelect._英雄选择__新解锁装备,null);
		}
	}

	/// <summary>
	/// Same as EquipHero, for the first missing color.
	/// </summary>
	private void ColorHero(TBox tBox){
		GameDataSave.HeroAttribute heroAttr = GameDataSave.currPlayerData.GetHeroAttributeForSid(tBox.sid);
		PlayerHeroData.HeroDefine heroDef = PlayerHeroData.single.GetHeroDefineForNameSid(tBox.sid);
		for(int i = 0; i!=heroDef.color.Length; ++i){
			GameDataSave.HeroColor colorA = heroAttr.GetColor(heroDef.color[i].sid);
			if(colorA==null){
				colorA = heroDef.CreateColor(heroDef.color[i].sid);
				colorA.unlock = true;
				DataArray.Add(ref heroAttr.hColor,colorA);
				break;
			}
		}

		HeroSelect.HeroDataInfo heroInfo = _heroSelect.GetHeroDataInfo(tBox.sid);
		if(heroInfo!=null){
			heroInfo.GetUnityAI().Trigger(TriggerSource.UI,TriggerSelect._英雄选择__新解锁颜色,null);
		}
	}
	
	/// <summary>
	/// Raises the saved level by one only when both the record and the select entry exist.
	/// </summary>
	private void LevelHero(TBox tBox){
		GameDataSave.HeroAttribute heroAttr = GameDataSave.currPlayerData.GetHeroAttributeForSid(tBox.sid);
		HeroSelect.HeroDataInfo heroInfo = _heroSelect.GetHeroDataInfo(tBox.sid);
		if(heroAttr!=null && heroInfo!=null){
			heroAttr.level+=1;
			heroInfo.GetUnityAI().Trigger(TriggerSource.UI,TriggerSelect._英雄选择__新升级,null);
		}
	}

	/// <summary>
	/// Adds one bottle; OpenTreasureBox offers this reward only while the count is below 5.
	/// </summary>
	private void AddBottle(TBox tBox){
		GameDataSave.HeroAttribute heroAttr = GameDataSave.currPlayerData.GetHeroAttributeForSid(tBox.sid);
		if(heroAttr!=null){
			heroAttr.appendBottle+=1;
		}
	}

	private Sprite UnlockHeroBoxEffect(TBox tBox){
		PlayerHeroData.HeroDefine heroDef = PlayerHeroData.single.GetHeroDefineForNameSid(tBox.sid);
		if(heroDef!=null){
			return heroDef.tboUnlockSprite;
		}
		return null;
	}

	/// <summary>
	/// Sprite of the first missing equip, or null if none is missing.
	/// </summary>
	private Sprite EquipHeroBoxEffect(TBox tBox){
		GameDataSave.HeroAttribute heroAttr = GameDataSave.currPlayerData.GetHeroAttributeForSid(tBox.sid);
		PlayerHeroData.HeroDefine heroDef = PlayerHeroData.single.GetHeroDefineForNameSid(tBox.sid);
		for(int i = 0; i!=heroDef.equips.Length; ++i){
			GameDataSave.HeroEquipA equipA = heroAttr.GetEquip(heroDef.equips[i].sid);
			if(equipA==null){
				return heroDef.equips[i].tboxSprite.GetSprite();
			}
		}		
		return null;
	}
	
	private Sprite ColorHeroBoxEffect(TBox tBox){
		GameDataSave.HeroAttribute heroAttr = GameDataSave.currPlayerData.GetHeroAttributeForSid(tBox.sid);
		PlayerHeroData.HeroDefine heroDef = PlayerHeroData.single.GetHeroDefineForNameSid(tBox.sid);
		for(int i = 0; i!=heroDef.color.Length; ++i){
			GameDataSave.HeroColor colorA = heroAttr.GetColor(heroDef.color[i].sid);
			if(colorA==null){
				return heroDef.color[i].tboxSprite.GetSprite();
			}
		}
		return null;
	}
	
	private Sprite LevelHeroBoxEffect(TBox tBox){
		GameDataSave.HeroAttribute heroAttr = GameDataSave.currPlayerData.GetHeroAttributeForSid(tBox.sid);
		PlayerHeroData.HeroDefine heroDef = PlayerHeroData.single.GetHeroDefineForNameSid(tBox.sid);
		if(heroAttr!=null && heroDef!=null){
			return heroDef.tboxLvSprite;
		}
		return null;
	}

	/// <summary>
	/// Returns the shared capacity sprite only when the hero has both a saved record and a
	/// definition; the same rule holds for Cap200, Cap500 and AddBottle.
	/// </summary>
	private Sprite Cap100Effect(TBox tBox){
		GameDataSave.HeroAttribute heroAttr = GameDataSave.currPlayerData.GetHeroAttributeForSid(tBox.sid);
		PlayerHeroData.HeroDefine heroDef = PlayerHeroData.single.GetHeroDefineForNameSid(tBox.sid);
		if(heroAttr!=null && heroDef!=null){
			return PlayerHeroData.single.cap100;
		}
		return null;
	}

	private Sprite Cap200Effect(TBox tBox){
		GameDataSave.HeroAttribute heroAttr = GameDataSave.currPlayerData.GetHeroAttributeForSid(tBox.sid);
		PlayerHeroData.HeroDefine heroDef = PlayerHeroData.single.GetHeroDefineForNameSid(tBox.sid);
		if(heroAttr!=null && heroDef!=null){
			return PlayerHeroData.single.cap200;
		}
		return null;
	}

	private Sprite Cap500Effect(TBox tBox){
		GameDataSave.HeroAttribute heroAttr = GameDataSave.currPlayerData.GetHeroAttributeForSid(tBox.sid);
		PlayerHeroData.HeroDefine heroDef = PlayerHeroData.single.GetHeroDefineForNameSid(tBox.sid);
		if(heroAttr!=null && heroDef!=null){
			return PlayerHeroData.single.cap500;
		}
		return null;
	}

	private Sprite AddBottleEffect(TBox tBox){
		GameDataSave.HeroAttribute heroAttr = GameDataSave.currPlayerData.GetHeroAttributeForSid(tBox.sid);
		PlayerHeroData.HeroDefine heroDef = PlayerHeroData.single.GetHeroDefineForNameSid(tBox.sid);
		if(heroAttr!=null && heroDef!=null){
			return PlayerHeroData.single.appendBottle;
		}
		return null;
	}
}
