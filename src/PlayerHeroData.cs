/*
 * Holds serialized hero definitions and builds each hero's starting save data from them. A hero is
 * found by sid, matched against Animator.StringToHash of its name, and lookups return the first
 * match or null. The instance comes from a Resources prefab that is instantiated on first use and
 * kept across scene loads. Hero names come from an XML text asset read on first access.
 * CreateHeroAttribute copies a define's equips and unlocked colors into new objects, so save data
 * gets its own equip and color objects.
 */
using System;
using UnityEngine;
using static GameEnum;
using static ThreadDefine;
public class PlayerHeroData : MonoBehaviour
{
	[System.Serializable]
	public class HeroDefine
	{ //角色初始基本資料定義
		public string name;
		[HideInInspector] public int sid; //編號(系統產生)
		public Sprite icon;
		public Sprite headIcon;
		public bool unlock; //是否解鎖
		public bool _未开放; //未解锁 (弃用)
		public bool _所需为水晶; //解锁需要的是水晶 (还弃用)
		public int _解锁所需; //解锁所需要多少 (弃用)
		public Sprite _人物头像;
		public Sprite _人物名图;
		public string _人物名;
		public string _名称; //与角色名称相同
		public string _sdk编号; //SDK编号
		public bool dontRandomUnlock = false;
		//預設初始資料
		public int lv;
		public int hpBottle; //玩家血瓶
		[HideInInspector] public string prefabFile; //角色文件路徑(在可見範圍內角色替換文件)
		public GameObject prefab; //角色文件路徑(在可見範圍內角色替換文件)
		public Sprite tboxLvSprite; //spriteSheet
		public Sprite tboUnlockSprite; //spriteSheet
		public int lockDescriptionLid; //解鎖條件
		public GameObject roleInfoPrefab; //角色信息原始文件UI相關
		//執行時更新資料
		public GameDataSave.HeroLevel[] levels; //升級數據
		public GameDataSave.HeroEquip[] equips; //配件
		public GameDataSave.HeroColor[] color; //顏色
		/// <summary>
		/// Returns a new HeroEquip holding the fields of the first equip with this sid, or null.
		/// Editing the copy leaves the definition as it is.
		/// </summary>
		public GameDataSave.HeroEquip CreateEquips(int equipsSid){
			foreach(var i in equips){
				if(i.sid == equipsSid){
					GameDataSave.HeroEquip r = new GameDataSave.HeroEquip();
					r.sid = i.sid;
					r.addAttck = i.addAttck;
					r.spriteFile = i.spriteFile;
					r.triggerType = i.triggerType;
					r.tboxSprite = i.tboxSprite;
					r.unlock = i.unlock;
					r._解锁._type = i._解锁._type;
					r._解锁._value = i._解锁._value;
					r._sdk编号 = i._sdk编号;
					return r;
				}
			}
			return null;
		}
		/// <summary>
		/// Copies only sid, attack bonus, trigger type, unlock and _sdk编号 into a new HeroEquipA.
		/// Returns null when no equip has this sid.
		/// </summary>
		public GameDataSave.HeroEquipA CreateEquipsA(int equipsSid){ //特效
			foreach(var i in equips){
				if(i.sid == equipsSid){
					GameDataSave.HeroEquipA r = new GameDataSave.HeroEquipA();
					r.sid = i.sid;
					r.addAttck = i.addAttck;
					r.triggerType = i.triggerType;
					r.unlock = i.unlock;
					r._sdk编号 = i._sdk编号;
					return r;
				}
			}
			return null;
		}
		/// <summary>
		/// Unlike CreateEquips, this returns the stored element itself, so edits made through it
		/// change the definition.
		/// </summary>
		public GameDataSave.HeroEquip GetHeroEquips(int equipsSid){
			foreach(var i in equips){
				if(i.sid == equipsSid){
					return i;
				}
			}
			return null;
		}
		/// <summary>
		/// Returns a new copy of the first color with this sid, or null.
		/// </summary>
		public GameDataSave.HeroColor CreateColor(int colorSid){
			foreach(var i in color){
				if(i.sid == colorSid){
					GameDataSave.HeroColor r = new GameDataSave.HeroColor();
						r.sid = i.sid;
						r.color = i.color;
						r.triggerType = i.triggerType;
						r.unlock = i.unlock;
						r.tboxSprite = i.tboxSprite;
					return r;
				}
			}
			return null;
		}
		public GameDataSave.HeroLevel GetHeroLevel(int level){
			// Levels above the last one clamp to the last. An empty array gives -1, which the
			// check below turns into a default level.
			int limitLevel = Mathf.Min(level,levels.Length - 1) ;
			// A negative requested level also fails this check and gets a default HeroLevel.
			if(limitLevel >= 0 && limitLevel < levels.Length)
				return levels[limitLevel];
			else
				return new GameDataSave.HeroLevel();
		}
		public GameDataSave.ExpLevel CreateExpLevel(){ //初始經驗值
			GameDataSave.ExpLevel expLevel;
			expLevel = new GameDataSave.ExpLevel();
			// Both branches start at zero experience. They differ only in nextExp: 1 when there
			// are no levels, int.MaxValue otherwise.
			if(levels.Length == 0){
				expLevel.currExp = 0;
				expLevel.startExp = 0;
				expLevel.nextExp = 1;
				return expLevel;
			}else{
				expLevel.currExp = 0;
				expLevel.startExp = 0;
				expLevel.nextExp = int.MaxValue;
				return expLevel;
			}
		}
		private GameDataSave.ExpLevel GetLevelForExp(int exp){
			int currLevel = 0;
			GameDataSave.ExpLevel expLevel;
			expLevel = new GameDataSave.ExpLevel();
			if(levels.Length == 0){
				expLevel.currExp = 0;
				expLevel.startExp = 0;
				expLevel.nextExp = 1;
				return expLevel;
			}else{
				// Finds the first level whose nextLevelCap exceeds exp and measures progress from
				// the previous cap, or from 0 for the first level. With caps 100, 250, 450 and exp
				// 300, it returns startExp 250, currExp 50 and nextExp 200. Max keeps nextExp at
				// least 1.
				for(int i=0;i!=levels.Length;++i){
					if(exp < levels[i].nextLevelCap){
						int showStartExp ;
						if(currLevel == 0){
							showStartExp = 0;
						}else{
							showStartExp = levels[i-1].nextLevelCap;
						}
						expLevel.currExp = exp - showStartExp;
						expLevel.startExp = showStartExp;
						expLevel.nextExp = System.Math.Max(1,levels[i].nextLevelCap - showStartExp);
						return expLevel;
					}
					currLevel +=1;
				}
				// Reached only when exp is at or past every cap. Start is then the last cap and
				// nextExp comes out 0; exp 500 with the caps above gives currExp 50.
				int start;
				if(currLevel == 0){
					start = 0;
				}else{
					start = levels[levels.Length-1].nextLevelCap;
				}
				expLevel.currExp = exp - start;
				expLevel.startExp = start;
				expLevel.nextExp = levels[levels.Length-1].nextLevelCap - start;
				return expLevel;
			}
		}
	}
	[System.Serializable]
	public class HeroName
	{
		public string[] names;
		public int[] sid;
	}
	public HeroDefine[] _heroDefines; //角色可選擇定義
	public HeroDefine[] heroDefines{ //取得角色可選擇定義
		get{
			return _heroDefines;
		}
	}
	[System.Serializable]
	public class FightSceneDefine{
		public string sceneName;
		public bool unlock;
		public int checkpointId;
		
		public FightSceneDefine()
		{
			// checkpointId stays -1 until it is set otherwise.
			checkpointId = -1;
		}
		
	}
	public FightSceneDefine[] _fightSceneDefine;
	private static HeroName s_heroNames;
	
	public static HeroName heroNames { // 訪問 s_heroNames 使用此函數
		get {
			// Loads once. A missing asset and a null deserialization result both fall back to
			// empty name and sid arrays.
			if(s_heroNames == null){
				TextAsset ta = Resources.Load("data/HeroNames") as TextAsset;
				if(ta != null){
					s_heroNames = XmlSerialiazeObject.DeserializeXML(ta.text,typeof(HeroName)) as HeroName;
				}
				if(s_heroNames == null){
					s_heroNames = new HeroName();
					s_heroNames.names = new string[]{};
					s_heroNames.sid = new int[]{};
				}
			}
			return s_heroNames;
		}
		set{
			s_heroNames = value;
		}
	}
	
	
	private static PlayerHeroData s_playerHeroData;
	/// <summary>
	/// Instance.
	/// </summary>
	public static PlayerHeroData single {
		get {
			// The first access instantiates the prefab and marks it DontDestroyOnLoad, so later
			// scenes reuse the same instance. The prefab must carry a PlayerHeroData.
			if(s_playerHeroData == null){
				GameObject res = Resources.Load("data/PlayerHeroData") as GameObject;
				GameObject go = GameObject.Instantiate(res) as GameObject;
				DontDestroyOnLoad(go);
				s_playerHeroData = go.GetComponent<PlayerHeroData>();
			}
			return s_playerHeroData;
		}
	}
	/// <summary>
	/// Gets the hero define for name sid.
	/// </summary>
	/// <returns>
	/// The hero define for name sid.
	/// </returns>
	/// <param name='nameSid'>
	/// Name sid.
	/// </param>
	public HeroDefine GetHeroDefineForNameSid(int nameSid){
		for(int i=0;i!=_heroDefines.Length;++i){
			if(_heroDefines[i].sid == nameSid){
				return _heroDefines[i];
			}
		}
		return null;
	}
	public GameDataSave.HeroEquip GetHeroEquipsForEquipsSid(string heroName, int equipsSid){
		// A define must exist for this name, since its equips are read directly.
		HeroDefine heroDefine = GetHeroDefineForNameSid(Animator.StringToHash(heroName));
		for(int i=0;i!=heroDefine.equips.Length;++i){
			if(heroDefine.equips[i].sid == equipsSid)
				return heroDefine.equips[i];
		}
		return null;
	}
	public GameDataSave.HeroEquip GetHeroEquipsForEquipsSid(int equipsSid){
		// Same lookup, but for the hero currently selected in the player's save data.
		HeroDefine heroDefine = GetHeroDefineForNameSid(GameDataSave.currPlayerData._heroSid);
		for(int i=0;i!=heroDefine.equips.Length;++i){
			if(heroDefine.equips[i].sid == equipsSid)
				return heroDefine.equips[i];
		}
		return null;
	}
	/// <summary>
	/// Creates the hero attribute.
	/// </summary>
	/// <returns>
	/// The hero attribute.
	/// </returns>
	/// <param name='heroName'>
	/// Hero name.
	/// </param>
	public static GameDataSave.HeroAttribute CreateHeroAttribute(string heroName){
		int nameSid = Animator.StringToHash(heroName);
		return CreateHeroAttribute(nameSid);
	}

	/// <summary>
	/// Creates the hero attribute.
	/// </summary>
	/// <returns>
	/// The hero attribute.
	/// </returns>
	/// <param name='nameSid'>
	/// Name sid.
	/// </param>
	public static GameDataSave.HeroAttribute CreateHeroAttribute(int nameSid){
		// Goes through the shared instance, so this static call may load the prefab. An unknown
		// sid returns null.
		HeroDefine heroDefine = single.GetHeroDefineForNameSid(nameSid);
		if(heroDefine != null){
			return CreateHeroAttribute(heroDefine);
		}
		return null;
	}
	/// <summary>
	/// Creates the hero attribute.
	/// </summary>
	/// <returns>
	/// The hero attribute.
	/// </returns>
	/// <param name='heroDefine'>
	/// Hero define.
	/// </param>
	public static GameDataSave.HeroAttribute CreateHeroAttribute(HeroDefine heroDefine){
		// The new attribute starts at level 0, with CreateExpLevel's experience values and the
		// define's hpBottle count.
		GameDataSave.HeroAttribute hAttribute = new GameDataSave.HeroAttribute();
		hAttribute.sid = heroDefine.sid;
		hAttribute.attLevel = heroDefine.CreateExpLevel();
		hAttribute.level = 0;
		hAttribute.hpBottle = heroDefine.hpBottle;
		hAttribute.hEquip = new GameDataSave.HeroEquipA[]{};
		// Every equip is added, locked or not, and the copy's unlock flag matches the define's.
		// Each copy is looked up by sid, so two equips sharing a sid both copy the first one.
		for(int m=0;m!=heroDefine.equips.Length;++m){
			if(heroDefine.equips[m].unlock){
				var ha = heroDefine.CreateEquipsA(heroDefine.equips[m].sid);
				ha.unlock = true;
				DataArray.Add(ref hAttribute.hEquip, ha);
			}else{
				var ha = heroDefine.CreateEquipsA(heroDefine.equips[m].sid);
				ha.unlock = false;
				DataArray.Add(ref hAttribute.hEquip, ha);
			}
		}
		// Only unlocked colors are added, so a hero with no unlocked color gets an empty array.
		hAttribute.hColor = new GameDataSave.HeroColor[]{};
		for(int i=0;i!=heroDefine.color.Length;++i){
			if(heroDefine.color[i].unlock){
				var hc = heroDefine.CreateColor(heroDefine.color[i].sid);
				hc.unlock = true;
				DataArray.Add(ref hAttribute.hColor, hc);
			}
		}
		return hAttribute;
	}
	[System.Serializable]
	public struct EditorExpLevel{
		public int leve;
		public int nextLevelExp;
	}
	public Sprite cap100;
	public Sprite cap200;
	public Sprite cap500;
	public Sprite appendBottle;
}
