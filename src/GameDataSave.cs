using System;
using System.Collections.Generic;
using UnityEngine;
/*
    游戏存档数据
    Everything saved goes through SaveData as XML in PlayerPrefs keys:
      LocalSaveHeadPath()+"slotInfo"    slot list (SlotInfo), shared by all slots
      SaveSlotHeadPath(slot)+"H"        player data of a slot (HeroSlot)
      SaveSlotHeadPath(slot)+"M"        monster data of a slot (MonsterSlot)
      SaveSlotHeadPath(slot)+heroSid    data of one hero in a slot (SaveSlot)
    The slot head path holds the key of the slot's SlotInfo.Item. A blank item gets a new key, so
    the data of a deleted slot is not read again.
*/
public class GameDataSave
{
    public const int SlotCount = 3;            //存档位数量
    public const int SceneCount = 32;          //区域(场景)数量
    public const int RoomCount = 32;           //每个区域的房间数量
    public const int AchievementCount = 23;    //成就数量
    public const int SignDays = 7;             //签到天数
    public const int GeniusVerticalCount = 10; //每行天赋的最多卡片
    public const int VitSeconds = 90;          //每点体力的恢复时间(秒)
    public const int VipDays = 30;             //VIP有效天数

    public static int currSlotID = 0;

    private static SlotInfo s_slotInfo;
    private static HeroSlot s_playerData;
    private static MonsterSlot s_monsterData;
    private static Dictionary<int, SaveSlot> s_sceneData = new Dictionary<int, SaveSlot>();

    #region 存档状态
    /// <summary>
    /// Player data of the current slot, loaded on first use after Rest.
    /// </summary>
    public static HeroSlot currPlayerData
    {
        get
        {
            if (s_playerData == null)
            {
                s_playerData = GetCommonDataSlot(currSlotID);
                s_playerData._sign.CheckDay();
            }
            TimeBackstage.Create();
            return s_playerData;
        }
    }

    /// <summary>
    /// Data of the hero chosen in currPlayerData; a hero without stored data gets new data.
    /// </summary>
    public static SaveSlot currSceneData
    {
        get
        {
            int heroSid = currPlayerData._heroSid;
            SaveSlot saveSlot = GetSceneDataforHeroSid(heroSid);
            if (saveSlot == null)
            {
                saveSlot = new SaveSlot();
                saveSlot._slotId = currSlotID;
                saveSlot._heroSid = heroSid;
                s_sceneData[heroSid] = saveSlot;
            }
            return saveSlot;
        }
    }

    public static MonsterSlot currMonsterData
    {
        get
        {
            if (s_monsterData == null)
            {
                s_monsterData = SaveData.CloudLoad<MonsterSlot>(SaveSlotHeadPath() + "M");
                if (s_monsterData == null)
                {
                    s_monsterData = MonsterSlot.Create();
                }
                s_monsterData._slotId = currSlotID;
            }
            return s_monsterData;
        }
    }

    /// <summary>
    /// 持久数据: kept in the player data, so it is saved and reset with it.
    /// </summary>
    public static DataList currPerdureData
    {
        get { return currPlayerData._perdure; }
    }

    public static SlotInfo currSlotInfo
    {
        get
        {
            if (s_slotInfo == null)
            {
                s_slotInfo = SaveData.Load<SlotInfo>(LocalSaveHeadPath() + "slotInfo");
                if (s_slotInfo == null)
                {
                    // Saved at once, so the keys of the slots stay the same on the next run.
                    s_slotInfo = SlotInfo.Create();
                    s_slotInfo.SaveNoChange();
                }
            }
            return s_slotInfo;
        }
    }

    public static SlotInfo.Item currSlotInfoItem()
    {
        return currSlotInfo.items[currSlotID];
    }

    /// <summary>
    /// 瓶盖: shared by all heroes of the slot.
    /// </summary>
    public static int currCap
    {
        get { return currPlayerData._cap; }
        set { currPlayerData._cap = value; }
    }

    /// <summary>
    /// 水晶: the same value as currPlayerData._sj.
    /// </summary>
    public static int currSj
    {
        get { return currPlayerData._sj; }
        set { currPlayerData._sj = value; }
    }
    #endregion

    #region 存档操作
    /// <summary>
    /// Drops the loaded data of the slot, so the next use reads currSlotID from storage. Changes
    /// not saved are lost. The slot list is kept.
    /// </summary>
    public static void Rest()
    {
        s_playerData = null;
        s_monsterData = null;
        s_sceneData.Clear();
    }

    /// <summary>
    /// Every owned hero starts with its full bottle count again.
    /// </summary>
    public static void RealTimeRest()
    {
        HeroAttribute[] heroAttributes = currPlayerData._heroAttributes;
        for (int i = 0; i != heroAttributes.Length; ++i)
        {
            heroAttributes[i].realTimeHpB = heroAttributes[i].hpBottle + heroAttributes[i].appendBottle;
        }
    }

    /// <summary>
    /// Scene, monster and player data first, the slot list last.
    /// </summary>
    public static void SaveAll()
    {
        currSceneData.Save();
        currMonsterData.Save();
        currPlayerData.Save();
        currSlotInfo.Save();
    }

    /// <summary>
    /// The player and monster data in memory become those of a new game.
    /// </summary>
    public static void ResetCurrentPlayerData()
    {
        s_playerData = new HeroSlot();
        s_playerData._slotId = currSlotID;
        s_playerData._sign.CheckDay();
        s_monsterData = MonsterSlot.Create();
        s_monsterData._slotId = currSlotID;
    }

    /// <summary>
    /// The hero data in memory is dropped; heroes start with new data.
    /// </summary>
    public static void RestCurrentHeroData()
    {
        s_sceneData.Clear();
    }

    /// <summary>
    /// The role info whose name data/RoleNames gives for roleSid, or null.
    /// </summary>
    public static RoleInfo GetRoleInfoForRoleSid(int roleSid)
    {
        string name = RoleUpgradeManage.GetRoleNameForSid(roleSid);
        if (name == null)
            return null;
        return DataArray.Find(currMonsterData.roleInfo, r => name.Equals(r.name));
    }

    /// <summary>
    /// Data of a hero in the current slot; null when the hero has none yet.
    /// </summary>
    public static SaveSlot GetSceneDataforHeroSid(int heroSid)
    {
        SaveSlot saveSlot;
        if (s_sceneData.TryGetValue(heroSid, out saveSlot))
            return saveSlot;
        saveSlot = SaveData.CloudLoad<SaveSlot>(SaveSlotHeadPath() + heroSid);
        if (saveSlot != null)
        {
            saveSlot._slotId = currSlotID;
            saveSlot._heroSid = heroSid;
            s_sceneData[heroSid] = saveSlot;
        }
        return saveSlot;
    }

    /// <summary>
    /// Player data stored in a slot, or that of a new game when the slot holds none.
    /// </summary>
    public static HeroSlot GetCommonDataSlot(int slotId)
    {
        HeroSlot heroSlot = SaveData.CloudLoad<HeroSlot>(SaveSlotHeadPath(slotId) + "H");
        if (heroSlot == null)
        {
            heroSlot = new HeroSlot();
        }
        heroSlot._slotId = slotId;
        return heroSlot;
    }

    public static string SaveSlotHeadPath()
    {
        return SaveSlotHeadPath(currSlotID);
    }

    public static string SaveSlotHeadPath(int slotId)
    {
        return LocalSaveHeadPath() + "slot" + slotId + "_" + currSlotInfo.items[slotId].key + "_";
    }

    /// <summary>
    /// The player id prefix that every local save key starts with.
    /// </summary>
    public static string LocalSaveHeadPath()
    {
        return SaveData.GetSteamId() + "_";
    }
    #endregion

    #region 存档位
    /// <summary>
    /// 存档位列表
    /// </summary>
    public class SlotInfo
    {
        public class Item
        {
            public string key;              //存档数据的键
            public string time = "";        //保存时间
            public byte[] view = new byte[0]; //截图(JPG)
            public ulong times;             //保存次数, 0为新存档
            public float gameTime;          //游戏时间(秒)
            public int heroDeath;           //英雄死亡次数
            public int nameLid;             //存档名称(本地化ID)

            public static Item Create()
            {
                Item item = new Item();
                item.key = Guid.NewGuid().ToString("N");
                return item;
            }
        }

        public Item[] items;
        public int lastSlotId;

        public static SlotInfo Create()
        {
            SlotInfo slotInfo = new SlotInfo();
            slotInfo.items = new Item[SlotCount];
            for (int i = 0; i != SlotCount; ++i)
            {
                slotInfo.items[i] = Item.Create();
            }
            return slotInfo;
        }

        /// <summary>
        /// Counts a save of the current slot, adds the play time since the last one, then saves.
        /// </summary>
        public void Save()
        {
            Item item = items[currSlotID];
            item.times += 1;
            item.time = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
            float now = Time.realtimeSinceStartup;
            item.gameTime += now - GameRuntime.Instance.startTime;
            GameRuntime.Instance.startTime = now;
            lastSlotId = currSlotID;
            SaveNoChange();
        }

        public void SaveNoChange()
        {
            SaveData.Save(LocalSaveHeadPath() + "slotInfo", this);
        }
    }

    /// <summary>
    /// 玩家数据: one per slot; the field values are those of a new game.
    /// </summary>
    public class HeroSlot
    {
        public int _heroSid;                                     //当前英雄
        public HeroAttribute[] _heroAttributes = new HeroAttribute[0]; //已解锁英雄
        public int _VIT = 100;                                   //体力
        public int _MVIT = 100;                                  //体力上限
        public DateTime vitTime = DateTime.Now;                  //体力计时
        public int _cap;                                         //瓶盖
        public int _sj;                                          //水晶
        public int _bottle;                                      //血瓶
        public int _gift;                                        //礼包
        public int _revive;                                      //免费复活次数
        public int _exchange;                                    //兑换次数
        public int _buyVip;                                      //购买VIP
        public Vip _vip;                                         //VIP, null为没有
        public SignInfo _sign = new SignInfo();                  //签到
        public Achievement[] _achievementes = Achievement.CreateAll(); //成就
        public DataList _perdure = new DataList();               //持久数据

        internal int _slotId;

        public HeroAttribute GetPlayerHeroAttribute()
        {
            return GetHeroAttributeForSid(_heroSid);
        }

        public HeroAttribute GetHeroAttributeForSid(int sid)
        {
            return DataArray.Find(_heroAttributes, h => h.sid == sid);
        }

        public int GetCurrentHeroSid()
        {
            return _heroSid;
        }

        public bool IsUnLock(int sid)
        {
            return GetHeroAttributeForSid(sid) != null;
        }

        /// <summary>
        /// Adds the hero with its starting attributes and saves the player data; an sid that no
        /// hero has adds nothing.
        /// </summary>
        public void UlockHero(int sid)
        {
            HeroAttribute attribute = PlayerHeroData.CreateHeroAttribute(sid);
            if (attribute == null)
                return;
            DataArray.Add(ref _heroAttributes, attribute);
            Save();
        }

        public void Save()
        {
            SaveData.CloudSave(SaveSlotHeadPath(_slotId) + "H", this);
        }
    }

    /// <summary>
    /// 英雄场景数据: one per hero and slot.
    /// </summary>
    public class SaveSlot
    {
        public int _cap;
        public int _sceneLeve;              //已完成的场景任务
        public SceneInfo[] _sceneState;     //[0]挑战, [区域ID]区域

        internal int _slotId;
        internal int _heroSid;

        /// <summary>
        /// New data opens the first room of area 1.
        /// </summary>
        public SaveSlot()
        {
            _sceneState = new SceneInfo[SceneCount];
            for (int i = 0; i != SceneCount; ++i)
            {
                _sceneState[i] = new SceneInfo();
            }
            _sceneState[1].state = SceneState.Explore;
            _sceneState[1].rom[0] = SceneState.Explore;
        }

        public bool IsExploreScene(int sceneLeve)
        {
            return sceneLeve >= 0 && sceneLeve < _sceneState.Length && _sceneState[sceneLeve].state == SceneState.Explore;
        }

        public void Save()
        {
            SaveData.CloudSave(SaveSlotHeadPath(_slotId) + _heroSid, this);
        }
    }

    public class SceneInfo
    {
        public SceneState state;
        public SceneState[] rom = new SceneState[RoomCount];  //房间状态
        public int[] star = new int[RoomCount];               //房间星级(位)
    }

    public enum SceneState
    {
        None,       //未开放
        Unknown,
        Explore,    //探索
        Complete,   //完成
        Build,      //建设中
    }

    /// <summary>
    /// 怪物数据: one per slot; a new game takes the roles of data/MonsterSlot.
    /// </summary>
    public class MonsterSlot
    {
        public RoleInfo[] roleInfo = new RoleInfo[0];

        internal int _slotId;

        public static MonsterSlot Create()
        {
            MonsterSlot monsterSlot = null;
            TextAsset config = Resources.Load("data/MonsterSlot") as TextAsset;
            if (config != null)
            {
                monsterSlot = XmlSerialiazeObject.DeserializeXML(config.text, typeof(MonsterSlot)) as MonsterSlot;
            }
            if (monsterSlot == null)
            {
                monsterSlot = new MonsterSlot();
            }
            return monsterSlot;
        }

        public void Save()
        {
            SaveData.CloudSave(SaveSlotHeadPath(_slotId) + "M", this);
        }
    }

    [Serializable]
    public class RoleInfo
    {
        public string name;
        public int currentLevel;
        public int maxLevel;
        public bool unlock;
        public bool randomPrefab;
        public RoleLevel[] levelData = new RoleLevel[0];
    }

    [Serializable]
    public class RoleLevel
    {
        public int upgradeValue;    //升级所需瓶盖
        public string levelPrefab;
        public string abPrefab;     //变异
        public float abRate;
    }
    #endregion

    #region 英雄
    /// <summary>
    /// 已解锁英雄的数据; PlayerHeroData.CreateHeroAttribute fills it for a new hero.
    /// </summary>
    public class HeroAttribute
    {
        public int sid;
        public int level;
        public ExpLevel attLevel = new ExpLevel();
        public int hpBottle;
        public int appendBottle;
        public int realTimeHpB;
        public HeroEquipA[] hEquip = new HeroEquipA[0];
        public HeroColor[] hColor = new HeroColor[0];
        public int equipSid;
        public int colorSid;
        public GeniusItem[] geniusItem = new GeniusItem[0];
        public int _lastGeniusItem;
        public ActionCard actionCard = new ActionCard();

        public HeroEquipA GetEquip(int equipSid)
        {
            return DataArray.Find(hEquip, e => e.sid == equipSid);
        }

        public HeroColor GetColor(int colorSid)
        {
            return DataArray.Find(hColor, c => c.sid == colorSid);
        }

        public GeniusItem GetGeniusItem(int horizontal)
        {
            return DataArray.Find(geniusItem, g => g.horizontal == horizontal);
        }

        /// <summary>
        /// Kill experience fills the exp bar; levels are bought with caps.
        /// </summary>
        public void AddExp(int exp)
        {
            attLevel.currExp += exp;
        }

        public bool haveAllAction()
        {
            ActionSystemData.ActionItem[] actionItems = ActionSystemData.GetActionItemForHero(sid);
            for (int i = 0; i != actionItems.Length; ++i)
            {
                if (!actionCard.IsUnlock(actionItems[i].id))
                    return false;
            }
            return true;
        }
    }

    public class ExpLevel
    {
        public int currExp;
        public int startExp;
        public int nextExp;
    }

    [Serializable]
    public class HeroLevel
    {
        public int nextLevelCap;    //升级所需瓶盖
        public float attack;
        public int hp;
    }

    [Serializable]
    public class HeroEquip
    {
        public int sid;
        public int addAttck;
        public SpriteFile spriteFile = new SpriteFile();
        public int triggerType;
        public SpriteFile tboxSprite = new SpriteFile();
        public bool unlock;
        public UnlockValue _解锁;
        public string _sdk编号;
        public string _名字;
        public string _描述;
    }

    [Serializable]
    public class HeroEquipA
    {
        public int sid;
        public int addAttck;
        public int triggerType;
        public bool unlock;
        public string _sdk编号;
    }

    [Serializable]
    public class HeroColor
    {
        public int sid;
        public Color color;
        public int triggerType;
        public bool unlock;
        public SpriteFile tboxSprite = new SpriteFile();
    }

    /// <summary>
    /// A sprite named by its Resources path.
    /// </summary>
    [Serializable]
    public class SpriteFile
    {
        public string path = "";

        public Sprite GetSprite()
        {
            return Resources.Load(path, typeof(Sprite)) as Sprite;
        }
    }

    /// <summary>
    /// 解锁条件: what unlocking costs.
    /// </summary>
    [Serializable]
    public struct UnlockValue
    {
        public UnlockType _type;
        public int _value;

        public bool allowUnlock()
        {
            switch (_type)
            {
                case UnlockType._盖瓶: return _value <= currCap;
                case UnlockType._水晶: return _value <= currSj;
                case UnlockType._开始: return true;
            }
            return false;
        }

        public void Deduct()
        {
            switch (_type)
            {
                case UnlockType._盖瓶: currCap -= _value; break;
                case UnlockType._水晶: currSj -= _value; break;
            }
        }
    }

    public enum UnlockType
    {
        _盖瓶,      //瓶盖购买
        _水晶,      //水晶购买
        _开始,      //开始就有
        _解锁显示,  //在别处解锁, 只显示
    }

    public class GeniusItem
    {
        public int horizontal;
        public int selectId;
        public int[] level = new int[GeniusVerticalCount];

        public int GetSelectLevel()
        {
            return level[selectId];
        }
    }

    /// <summary>
    /// 连招卡: unlocked actions and the actions played per slot.
    /// </summary>
    public class ActionCard
    {
        public int[] unlockId = new int[0];
        public int[] manual = new int[] { 1, 2, 3, 4, 5 };
        public CustomAction customAction = new CustomAction();
        public int recommend;
        public UserSelect _select;

        public bool IsUnlock(int id)
        {
            return Array.IndexOf(unlockId, id) >= 0;
        }

        public bool CheckUnlockId(int id)
        {
            return IsUnlock(id);
        }

        /// <summary>
        /// True only when the id was not unlocked before.
        /// </summary>
        public bool AddUnlockId(int id)
        {
            if (IsUnlock(id))
                return false;
            DataArray.Add(ref unlockId, id);
            return true;
        }
    }

    public class CustomAction
    {
        public int[] actions = new int[] { 1, 2, 3, 4, 5 };
    }

    public enum UserSelect
    {
        manual,
        recommend,
    }
    #endregion

    #region 签到, 成就, VIP
    /// <summary>
    /// 签到: d per day 0 not yet, 1 can sign, 2 signed; g is the current day (1-based).
    /// </summary>
    public class SignInfo
    {
        public int[] d = new int[SignDays];
        public int g;
        public DateTime t;  //当前天的日期

        /// <summary>
        /// On a new date the next day can be signed; after the last day the days start again.
        /// </summary>
        public void CheckDay()
        {
            DateTime today = DateTime.Now.Date;
            if (g != 0 && t >= today)
                return;
            if (g >= d.Length)
            {
                d = new int[d.Length];
                g = 0;
            }
            g += 1;
            if (d[g - 1] == 0)
                d[g - 1] = 1;
            t = today;
        }
    }

    public class Achievement
    {
        public int _计数;

        public static Achievement[] CreateAll()
        {
            Achievement[] all = new Achievement[AchievementCount];
            for (int i = 0; i != all.Length; ++i)
            {
                all[i] = new Achievement();
            }
            return all;
        }
    }

    /// <summary>
    /// VIP: lasts VipDays days; each day its first Do gives the daily values.
    /// </summary>
    public class Vip
    {
        public int ld = 1;          //VIP等级
        public DateTime endTime;    //到期时间
        public DateTime lastDay;    //上次领取的日期

        public static void Create()
        {
            Vip vip = new Vip();
            vip.endTime = DateTime.Now.AddDays(VipDays);
            currPlayerData._vip = vip;
            SaveAll();
        }

        /// <summary>
        /// False once the VIP has run out. The daily values come from the VipData of the AI's
        /// object.
        /// </summary>
        public bool Do(UnityAI ai)
        {
            DateTime now = DateTime.Now;
            if (now >= endTime)
                return false;
            if (lastDay != now.Date)
            {
                lastDay = now.Date;
                VipData vipData = ai != null ? ai.GetComponent<VipData>() : null;
                if (vipData != null)
                {
                    currPlayerData._VIT += vipData.dayVit;
                    currSj += vipData.daySj;
                    currCap += vipData.dayCap;
                }
            }
            return true;
        }
    }
    #endregion
}
