using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using TS = ThreadDefine.TriggerSelect;
using UT = GameDataSave.UnlockType;
using static SaveWorld;

/// <summary>
/// What the save, hub, shop and menu tests build: the hero definitions the game reads from the
/// prefab data/PlayerHeroData, the hero-select screen, and listeners that count the triggers a menu fires.
/// </summary>
internal static class SaveWorld
{
    public static readonly int EVE = Animator.StringToHash("EVE");
    public static readonly int YUMIKO = Animator.StringToHash("YUMIKO");
    public static readonly int CORA = Animator.StringToHash("CORA");

    /// <summary>
    /// Three heroes, each with three levels (caps 100/200/300), equips 1 (owned from the start),
    /// 2 (150 caps) and 3 (40 crystals), colours 1 and 2 (owned) and 3 (locked).
    /// </summary>
    public static void HeroData()
    {
        GameObject hero = EngineHost.CreatePrefab("hero");
        TestWorld.Ai(hero, true);
        TestWorld.Prefab("data/PlayerHeroData", p => p.AddComponent<PlayerHeroData>()._heroDefines =
            new[] { Define("EVE", hero), Define("YUMIKO", hero), Define("CORA", hero) });
        TestWorld.Prefab("data/HeroGeniusData", p => p.AddComponent<HeroGeniusData>());
    }

    static PlayerHeroData.HeroDefine Define(string name, GameObject prefab)
    {
        return new PlayerHeroData.HeroDefine
        {
            name = name,
            sid = Animator.StringToHash(name),
            prefab = prefab,
            hpBottle = 2,
            levels = new[] { Level(100, 10, 50), Level(200, 12, 60), Level(300, 14, 70) },
            equips = new[] { Equip(1, true, UT._开始, 0), Equip(2, false, UT._盖瓶, 150), Equip(3, false, UT._水晶, 40) },
            color = new[] { Colour(1, true), Colour(2, true), Colour(3, false) },
        };
    }

    static GameDataSave.HeroLevel Level(int cap, float attack, int hp)
    {
        return new GameDataSave.HeroLevel { nextLevelCap = cap, attack = attack, hp = hp };
    }

    static GameDataSave.HeroEquip Equip(int sid, bool unlock, UT type, int price)
    {
        return new GameDataSave.HeroEquip { sid = sid, unlock = unlock, triggerType = sid, addAttck = sid, _解锁 = new GameDataSave.UnlockValue { _type = type, _value = price } };
    }

    static GameDataSave.HeroColor Colour(int sid, bool unlock)
    {
        return new GameDataSave.HeroColor { sid = sid, unlock = unlock, triggerType = sid, color = new Color(0.1f * sid, 0, 0, 1) };
    }

    /// <summary>A UI script on go that counts, in user data slot i, the triggers of selects[i].</summary>
    public static UnityAI Listen(GameObject go, params TS[] selects)
    {
        var groups = new AiThreadSrcData.EventGroup[selects.Length];
        var zeros = new object[selects.Length];
        for (int i = 0; i != selects.Length; ++i)
        {
            groups[i] = TestWorld.OnTrigger(i + 1, selects[i], TestWorld.Event("UAiUserData", i, 1, (int)DataList.VAROP._累加));
            zeros[i] = 0;
        }
        bool active = go.activeSelf;
        go.SetActive(false);
        UnityAI ai = TestWorld.Ai(go, true, groups);
        ai._unityAiLinkData._userData = TestWorld.Params(zeros);
        go.SetActive(active);
        return ai;
    }

    public static int Heard(UnityAI ai, int i)
    {
        return (int)ai.userData[i];
    }

    public static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go;
    }

    public static T Make<T>(string name) where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }

    /// <summary>
    /// The hero-select screen: one slot per hero, a bottle prefab that counts its lock triggers
    /// (slot 0 unlocked, 1 locked), and a screen script that counts the focused hero's state
    /// (slot 0 unlocked, 1 locked) and refused cap purchases (slot 2). UlockHero saves the owned
    /// heroes, as the screen starts with Rest.
    /// </summary>
    public static HeroSelect Hub(params int[] owned)
    {
        foreach (int sid in owned)
            GameDataSave.currPlayerData.UlockHero(sid);
        GameObject bottle = EngineHost.CreatePrefab("bottle");
        HeroSelectBottle b = bottle.AddComponent<HeroSelectBottle>();
        b._roleIcon = Child(bottle, "icon").AddComponent<SpriteRenderer>();
        b._level = Child(bottle, "level").AddComponent<TextMesh>();
        Listen(bottle, TS._英雄选择__已解锁, TS._英雄选择__未解锁);

        GameObject go = new GameObject("HeroSelect");
        go.SetActive(false);
        HeroSelect hub = go.AddComponent<HeroSelect>();
        hub._heroItemRes = bottle;
        hub._focus = new GameObject("focus");
        hub._heroPos = new GameObject("heroPos");
        hub._heroShowItems = new HeroSelectItem[3];
        string[] names = { "EVE", "YUMIKO", "CORA" };
        for (int i = 0; i != 3; ++i)
        {
            hub._heroShowItems[i] = Make<HeroSelectItem>("slot" + i);
            hub._heroShowItems[i]._heroName = names[i];
            TestWorld.Ai(hub._heroShowItems[i].gameObject, true);
        }
        hub._leftMoveItemsIndex = 0;
        hub._rightMoveItemsIndex = 2;
        Listen(go, TS._英雄选择__当前角色已解锁, TS._英雄选择__当前角色未解锁, TS._解锁英雄__盖瓶不足);
        go.SetActive(true);
        EngineHost.Frame();
        return hub;
    }

    /// <summary>A new run of the program on the same PlayerPrefs file: every object and static gone.</summary>
    public static void Restart()
    {
        string prefs = EngineHost.playerPrefsPath;
        TestWorld.Reset();
        EngineHost.playerPrefsPath = prefs;
        HeroData();
    }
}

/// <summary>Save slots and the save rules the hub screens rest on.</summary>
public class SaveTests
{
    public SaveTests()
    {
        TestWorld.Reset();
        SaveWorld.HeroData();
    }

    /// <summary>From the menu: a slot is created, saved, found again after a restart, shown on its card, deleted.</summary>
    [Fact]
    public void SlotIsSavedReloadedShownOnItsCardAndDeleted()
    {
        SaveDataCommon menu = Make<SaveDataCommon>("menu");
        menu.SetCurrSlotID(1);
        Assert.True(menu.CurrSlotIsNewSave());
        GameDataSave.currPlayerData.UlockHero(SaveWorld.EVE);
        GameDataSave.currCap = 250;
        GameDataSave.currPlayerData.GetHeroAttributeForSid(SaveWorld.EVE).level = 2;
        GameDataSave.currSlotInfoItem().heroDeath = 4;
        EngineHost.RunSeconds(65f);
        menu.AllSave();

        SaveWorld.Restart();
        menu = Make<SaveDataCommon>("menu");
        menu.SetCurrSlotID(1);
        Assert.False(menu.CurrSlotIsNewSave());
        Assert.True(menu.IsNewSaveForSlotId(0));
        Assert.Equal(250, GameDataSave.currCap);
        Assert.Equal(2, GameDataSave.currPlayerData.GetHeroAttributeForSid(SaveWorld.EVE).level);

        // The slot cards: slot 1 shows its save time, hero level, play time and deaths.
        GameObject cards = new GameObject("cards");
        cards.SetActive(false);
        SelectMenu select = cards.AddComponent<SelectMenu>();
        SaveUI ui = cards.AddComponent<SaveUI>();
        var items = new List<SaveUI.Item>();
        var menuItems = new List<SelectMenuItem>();
        for (int i = 0; i != 3; ++i)
        {
            SaveUiHeroInfo hero = Make<SaveUiHeroInfo>("hero" + i);
            hero.icon = hero.gameObject.AddComponent<Image>();
            hero.lv = new GameObject().AddComponent<Text>();
            items.Add(new SaveUI.Item { time = Make<Text>("time"), view = Make<Image>("view"), gameTime = Make<Text>("play"), death = Make<Text>("death"), heroInfo = new[] { hero } });
            menuItems.Add(Make<SelectMenuItem>("slot" + i));
        }
        ui._items = items.ToArray();
        select._itemList = menuItems.ToArray();
        cards.SetActive(true);
        EngineHost.Frame();
        Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d$", ui._items[1].time.text);
        Assert.Equal("", ui._items[0].time.text);
        Assert.Equal("3", ui._items[1].heroInfo[0].lv.text);
        Assert.True(ui._items[1].heroInfo[0].gameObject.activeSelf);
        Assert.False(ui._items[0].heroInfo[0].gameObject.activeSelf);
        Assert.EndsWith("01:05", ui._items[1].gameTime.text);
        Assert.EndsWith("4", ui._items[1].death.text);
        Assert.Same(menuItems[1], select.current);

        // Deleted, the slot reads as new, now and after the next start.
        menu.DeleteCurrSlot();
        Assert.True(menu.CurrSlotIsNewSave());
        Assert.Equal(0, GameDataSave.currCap);
        SaveWorld.Restart();
        Make<SaveDataCommon>("menu").SetCurrSlotID(1);
        Assert.True(GameDataSave.currSlotInfoItem().times == 0);
        Assert.Empty(GameDataSave.currPlayerData._heroAttributes);
        Assert.Equal(0, GameDataSave.currCap);
        Assert.Empty(TestWorld.Exceptions());
    }

    /// <summary>
    /// A price in crystals is paid in crystals; start equips are free, display-only ones never buyable.
    /// (Caps at and below the price, and crystals below it, are met by SkillTests.TalentPricesAreTaken...)
    /// </summary>
    [Theory]
    [InlineData(UT._水晶, 40, 900, 40, true, 900, 0)]
    [InlineData(UT._开始, 40, 0, 0, true, 0, 0)]
    [InlineData(UT._解锁显示, 0, 900, 900, false, 900, 900)]
    public void PriceIsCheckedAndPaidInItsOwnCurrency(UT type, int price, int caps, int crystals, bool allowed, int capsAfter, int crystalsAfter)
    {
        GameDataSave.currCap = caps;
        GameDataSave.currPlayerData._sj = crystals;
        var value = new GameDataSave.UnlockValue { _type = type, _value = price };
        Assert.Equal(allowed, value.allowUnlock());
        if (allowed)
            value.Deduct();
        Assert.Equal(capsAfter, GameDataSave.currCap);
        Assert.Equal(crystalsAfter, GameDataSave.currSj);
    }

    /// <summary>Rest drops what was not saved (player, perdure, hero and monster data) but keeps the slot list; after SaveAll, Rest reads the same values back.</summary>
    [Fact]
    public void RestDropsUnsavedEditsAndSaveAllKeepsThem()
    {
        GameDataSave.currPlayerData.UlockHero(SaveWorld.EVE);
        GameDataSave.currPlayerData._heroSid = SaveWorld.EVE;
        GameDataSave.RoleInfo role = new GameDataSave.RoleInfo { name = "slime" };
        for (int pass = 0; pass != 2; ++pass)
        {
            GameDataSave.currCap = 7;
            GameDataSave.currPlayerData._heroSid = SaveWorld.EVE;
            GameDataSave.currSceneData._sceneLeve = 3;
            GameDataSave.currMonsterData.roleInfo = new[] { role };
            GameDataSave.currPerdureData[4] = new DataUnit(9);
            GameDataSave.currSlotInfoItem().heroDeath = 2 + pass;
            if (pass == 1)
                GameDataSave.SaveAll();
            GameDataSave.Rest();
            bool kept = pass == 1;
            Assert.Equal(kept ? 7 : 0, GameDataSave.currCap);
            Assert.Equal(kept ? 3 : 0, GameDataSave.currSceneData._sceneLeve);
            Assert.Equal(kept ? 1 : 0, GameDataSave.currMonsterData.roleInfo.Length);
            Assert.Equal(kept, GameDataSave.currPerdureData.GetInputDataUnitNull(4) != null && (int)GameDataSave.currPerdureData[4] == 9);
            Assert.Equal(2 + pass, GameDataSave.currSlotInfoItem().heroDeath);
            Assert.NotNull(GameDataSave.currPlayerData.GetHeroAttributeForSid(SaveWorld.EVE));
        }
    }

    /// <summary>Deleting another slot leaves the current one in memory and in storage; the deleted one reads as new.</summary>
    [Fact]
    public void DeletingASlotLeavesTheOthers()
    {
        SaveDataCommon menu = Make<SaveDataCommon>("menu");
        for (int slot = 0; slot != 2; ++slot)
        {
            menu.SetCurrSlotID(slot);
            GameDataSave.currCap = 10 + slot;
            menu.AllSave();
        }
        menu.DeleteSlot(0);
        Assert.Equal(11, GameDataSave.currCap);
        Assert.True(menu.IsNewSaveForSlotId(0));
        Assert.False(menu.IsNewSaveForSlotId(1));
        Assert.Equal(0, GameDataSave.GetCommonDataSlot(0)._cap);
        menu.SetCurrSlotID(0);
        Assert.Equal(0, GameDataSave.currCap);
        menu.SetCurrSlotID(1);
        Assert.Equal(11, GameDataSave.currCap);
    }
}
