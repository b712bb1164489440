/*
 * Drives the hub screens that read and write the save held in GameDataSave: hero choice, hero
 * level-up, equipment and buy-all, colours, the role upgrade tree, stamina, daily sign-in and VIP.
 * Each fact builds its screen objects inactive, fills their fields, then activates them so the
 * components start with everything in place. EngineHost.Frame or RunSeconds then advances the
 * engine. The facts check save values, label texts, and the counts Heard returns for the triggers
 * a script listens to. Restart reloads the save to show a change was stored, and most facts end by
 * requiring TestWorld.Exceptions to be empty.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static SaveWorld;
using TS = ThreadDefine.TriggerSelect;
using Code = InputControlService.InputCode;

/// <summary>The screens of the hero-select hub that rest on the save.</summary>
public class HubTests
{
    /// <summary>
    /// xUnit creates a new instance for each fact, so this runs before every one. Reset comes
    /// first, so the hero data is set up in a fresh world rather than on top of the previous fact's
    /// objects.
    /// </summary>
    public HubTests()
    {
        TestWorld.Reset();
        HeroData();
    }

    /// <summary>
    /// The hero screen starts on the saved hero (its caps joining the shared caps is met in
    /// RewardTests); bottles show the lock state; Left/Right move the chosen hero; an AI unlock is kept.
    /// </summary>
    [Fact]
    public void HeroSelectShowsLocksMovesTheChosenHeroAndAnUnlockSurvivesAReload()
    {
        // The saved hero is set before the hub is built, so the screen opens on CORA and not on
        // the first hero given.
        GameDataSave.currPlayerData._heroSid = CORA;
        HeroSelect hub = Hub(EVE, CORA);
        UnityAI screen = hub.GetComponent<UnityAI>();
        Assert.Equal(CORA, GameDataSave.currPlayerData._heroSid);
        // EVE and YUMIKO get opposite slots, one each, which is how the two lock states show.
        // YUMIKO is the hero the AI unlock below turns on.
        Assert.Equal(new[] { 1, 0 }, new[] { Heard(hub.GetHeroDataInfo(EVE).GetUnityAI(), 0), Heard(hub.GetHeroDataInfo(EVE).GetUnityAI(), 1) });
        Assert.Equal(new[] { 0, 1 }, new[] { Heard(hub.GetHeroDataInfo(YUMIKO).GetUnityAI(), 0), Heard(hub.GetHeroDataInfo(YUMIKO).GetUnityAI(), 1) });
        Assert.Equal(1, Heard(screen, 0));

        // Right from CORA leaves the choice unchanged, and Left then goes to YUMIKO and on to EVE.
        // So CORA sits at the right end of the order EVE, YUMIKO, CORA.
        hub.Input(Code.Right);
        Assert.Equal(CORA, GameDataSave.currPlayerData._heroSid);
        hub.Input(Code.Left);
        // The frame lets the screen's script receive the move, so its slot 1 count reaches 1
        // before it is checked.
        EngineHost.Frame();
        Assert.Equal(YUMIKO, GameDataSave.currPlayerData._heroSid);
        Assert.Equal(1, Heard(screen, 1));
        hub.Input(Code.Left);
        Assert.Equal(EVE, GameDataSave.currPlayerData._heroSid);
        hub.Input(Code.Right);
        Assert.Equal(YUMIKO, GameDataSave.currPlayerData._heroSid);
        Assert.NotNull(hub.currentHero);

        // A name that no hero has unlocks nothing.
        TestWorld.Ai(new GameObject("unlock"), true, TestWorld.Group(1, TestWorld.Event("UAiUnlockHero", YUMIKO), TestWorld.Event("UAiUnlockHero", 1)));
        // The unlock script only runs inside a frame; without it IsUnLock would still be false.
        EngineHost.Frame();
        Assert.True(GameDataSave.currPlayerData.IsUnLock(YUMIKO));
        // Restart reloads the save, so the second check shows the unlock was written out and not
        // only held in memory.
        Restart();
        Assert.True(GameDataSave.currPlayerData.IsUnLock(YUMIKO));
        // There are three entries, not four: the event naming 1 matched no hero and added nothing.
        Assert.Equal(3, GameDataSave.currPlayerData._heroAttributes.Length);
        Assert.Empty(TestWorld.Exceptions());
    }

    /// <summary>The hero panel the level-up dialog refreshes.</summary>
    static HeroInfoPlane Plane()
    {
        // Unity delays Awake for a component added to an inactive object. Keeping the object off
        // until the end lets every text and sprite field be assigned before the panel first runs.
        GameObject go = new GameObject("plane");
        go.SetActive(false);
        HeroInfoPlane plane = go.AddComponent<HeroInfoPlane>();
        plane._等级 = Child(go, "lv").AddComponent<TextMesh>();
        plane._攻击力 = Child(go, "att").AddComponent<TextMesh>();
        plane._生命值 = Child(go, "hp").AddComponent<TextMesh>();
        plane._升级所需 = Child(go, "cost").AddComponent<TextMesh>();
        plane._解锁所需 = Child(go, "unlock").AddComponent<TextMesh>();
        plane._人物名 = Child(go, "name").AddComponent<TextMesh>();
        plane._人物头像 = Child(go, "head").AddComponent<SpriteRenderer>();
        plane._人物名图 = Child(go, "nameImage").AddComponent<SpriteRenderer>();
        // The script is attached while the object is still inactive, so it starts together with
        // the panel.
        TestWorld.Ai(go, true);
        go.SetActive(true);
        return plane;
    }

    /// <summary>
    /// Builds the level, attack and hit point texts of one side of the dialog; the dialog gets a
    /// left card and a right card.
    /// </summary>
    static _购买等级窗口.Card Card(GameObject go)
    {
        return new _购买等级窗口.Card { _等级 = Child(go, "lv").AddComponent<Text>(), _攻击力 = Child(go, "att").AddComponent<Text>(), _生命力 = Child(go, "hp").AddComponent<Text>() };
    }

    /// <summary>Buy opens the dialog; its Buy takes the price and raises the level, or refuses.</summary>
    [Fact]
    public void LevelUpTakesTheCapsAndRefusesWithTooFew()
    {
        HeroSelect hub = Hub(EVE);
        HeroInfoPlane plane = Plane();
        // Buy instantiates this prefab, and Unity names the copy with "(Clone)", which is how the
        // open dialog is found below.
        GameObject dialog = EngineHost.CreatePrefab("levelDialog");
        _购买等级窗口 window = dialog.AddComponent<_购买等级窗口>();
        window._info = Child(dialog, "info").AddComponent<Text>();
        window._title = Child(dialog, "title").AddComponent<Text>();
        window._heroName = Child(dialog, "name").AddComponent<Image>();
        window._left = Card(Child(dialog, "left"));
        window._right = Card(Child(dialog, "right"));
        TestWorld.Ai(dialog, true);
        _购买等级 buy = Make<_购买等级>("buyLevel");
        buy._购买窗口资源 = dialog;
        buy._heroInfoPlane = plane;
        // 250 caps covers the first price of 100, leaving 150. That is short of the next price of
        // 200, so the second Buy refuses.
        GameDataSave.currCap = 250;

        buy.Buy();
        EngineHost.Frame();
        _购买等级窗口 open = GameObject.Find("levelDialog(Clone)").GetComponent<_购买等级窗口>();
        Assert.Equal("100", open._info.text);
        Assert.True(open.Buy());
        Assert.Equal(150, GameDataSave.currCap);
        GameDataSave.HeroAttribute eve = GameDataSave.currPlayerData.GetHeroAttributeForSid(EVE);
        Assert.Equal(1, eve.level);
        // The panel shows 2 while eve.level is 1, so the panel displays one more than the stored
        // level.
        Assert.Equal("2", plane._等级.text);
        // After the upgrade the dialog's price text moves on to the next level's cost of 200.
        Assert.Equal("200", open._info.text);

        // The refusal leaves both the caps and the level as they were.
        Assert.False(open.Buy());
        Assert.Equal(150, GameDataSave.currCap);
        Assert.Equal(1, eve.level);
        Assert.Empty(TestWorld.Exceptions());
    }

    /// <summary>
    /// The equipment page of the current hero: three slots under a SelectMenu2, each counting
    /// its lock triggers (slot 0 unlocked, 1 locked), with the buy dialog prefab.
    /// </summary>
    static HeroInfoEquip EquipPage()
    {
        // The buy dialog prefab is shared by all three slots; an empty _weapons array gives it no
        // weapon images to show.
        GameObject dialog = EngineHost.CreatePrefab("weaponDialog");
        MgsBuyWeapon buy = dialog.AddComponent<MgsBuyWeapon>();
        buy._info = Child(dialog, "info").AddComponent<Text>();
        buy._title = Child(dialog, "title").AddComponent<Text>();
        buy._描述 = Child(dialog, "text").AddComponent<Text>();
        buy._weapons = new Image[0];
        TestWorld.Ai(dialog, true);

        GameObject go = new GameObject("equip");
        // Kept inactive until the menu, bar, content and all slots are wired, for the same reason
        // as in Plane.
        go.SetActive(false);
        SelectMenu2 menu = go.AddComponent<SelectMenu2>();
        HeroInfoEquip page = go.AddComponent<HeroInfoEquip>();
        page._selectMenu = menu;
        page._horizontal = Child(go, "bar").AddComponent<Scrollbar>();
        page._content = Child(go, "content").AddComponent<RectTransform>();
        page._heroInfoEquipItem = new HeroInfoEquipItem[3];
        page._equipNode = new Transform[3];
        for (int i = 0; i != 3; ++i)
        {
            GameObject slot = Child(go, "slot" + i);
            slot.AddComponent<RectTransform>();
            slot.AddComponent<SelectMenuItem>();
            HeroInfoEquipItem item = slot.AddComponent<HeroInfoEquipItem>();
            item._购买窗口资源 = dialog;
            item._num = Child(slot, "num").AddComponent<Text>();
            item._名字 = Child(slot, "name").AddComponent<Text>();
            item._描述 = Child(slot, "text").AddComponent<Text>();
            // Each slot listens for unlocked (index 0) and locked (index 1), which is what the
            // counts in the fact read.
            Listen(slot, TS._选择菜单__已解锁, TS._选择菜单__未解锁);
            page._heroInfoEquipItem[i] = item;
            page._equipNode[i] = slot.transform;
        }
        menu._root = page._heroInfoEquipItem[0]._selectMenuItem;
        go.SetActive(true);
        // This frame runs Start and the first Update; the fact expects each unlocked or locked
        // count to be 2 because of it.
        EngineHost.Frame();
        return page;
    }

    static MgsBuyWeapon OpenDialog(HeroInfoEquipItem item)
    {
        // Opening the window instantiates the dialog prefab; the frame lets it start before its
        // clone is looked up by name.
        item.OpenBuyWindow();
        EngineHost.Frame();
        return GameObject.Find("weaponDialog(Clone)").GetComponent<MgsBuyWeapon>();
    }

    /// <summary>An equip bought with caps joins the hero, too few caps refuse; buy-all unlocks the rest for crystals.</summary>
    [Fact]
    public void EquipIsBoughtWithCapsAndBuyAllUnlocksTheRestForCrystals()
    {
        HeroSelect hub = Hub(EVE);
        HeroInfoEquip page = EquipPage();
        HeroInfoEquipItem[] items = page._heroInfoEquipItem;
        // Start and the first Update both draw the page.
        Assert.Equal(new[] { 2, 0 }, new[] { Heard(items[0].GetComponent<UnityAI>(), 0), Heard(items[0].GetComponent<UnityAI>(), 1) });
        Assert.Equal(new[] { 0, 2 }, new[] { Heard(items[1].GetComponent<UnityAI>(), 0), Heard(items[1].GetComponent<UnityAI>(), 1) });
        GameDataSave.HeroAttribute eve = GameDataSave.currPlayerData.GetHeroAttributeForSid(EVE);

        // 100 caps is short of the price of 150 shown below, so the first Buy refuses and the hub
        // hears its slot 2 once.
        GameDataSave.currCap = 100;
        MgsBuyWeapon dialog = OpenDialog(items[1]);
        Assert.Equal("150", dialog._info.text);
        dialog.Buy();
        EngineHost.Frame();
        Assert.Equal(100, GameDataSave.currCap);
        Assert.Equal(1, Heard(hub.GetComponent<UnityAI>(), 2));
        Assert.False(eve.GetEquip(2).unlock);

        // With 200 caps the purchase goes through: 200 - 150 = 50 is left, and the dialog object
        // is destroyed.
        GameDataSave.currCap = 200;
        dialog.Buy();
        EngineHost.Frame();
        // Unity's overloaded == reports a destroyed object as null, which is why the dialog
        // reference compares equal to null here.
        Assert.True(dialog == null);
        Assert.Equal(50, GameDataSave.currCap);
        Assert.True(eve.GetEquip(2).unlock);
        // The same purchase also raises the counter of achievement entry 19 to 1.
        Assert.Equal(1, GameDataSave.currPlayerData._achievementes[19]._计数);
        // Slot 1 stands for equip sid 2, so choosing it sets equipSid to 2.
        items[1].SelectMy();
        EngineHost.Frame();
        Assert.Equal(2, eve.equipSid);

        ZSS解锁所有武器 all = Make<ZSS解锁所有武器>("buyAll");
        all._heroInfoEquip = page;
        all._所需水晶 = 100;
        all._eventAi = Listen(all.gameObject, TS._事件触发__水晶不足, TS._事件触发__完成);
        // 60 crystals is below the price of 100, so BuyAll leaves the crystals alone and fires the
        // not-enough trigger (index 0). With 120, it takes 100, leaves 20, unlocks equip 3 and
        // fires the done trigger (index 1).
        GameDataSave.currSj = 60;
        all.BuyAll();
        EngineHost.Frame();
        Assert.Equal(60, GameDataSave.currSj);
        Assert.Equal(1, Heard(all._eventAi, 0));
        Assert.False(eve.GetEquip(3).unlock);
        GameDataSave.currSj = 120;
        all.BuyAll();
        EngineHost.Frame();
        Assert.Equal(20, GameDataSave.currSj);
        Assert.True(eve.GetEquip(3).unlock);
        Assert.Equal(1, Heard(all._eventAi, 1));

        // What the dialog bought was saved (BuyOk).
        Restart();
        Assert.True(GameDataSave.currPlayerData.GetHeroAttributeForSid(EVE).GetEquip(2).unlock);
        Assert.Empty(TestWorld.Exceptions());
    }

    /// <summary>The colour page focuses the saved colour; moving the focus sets the hero's colorSid.</summary>
    [Fact]
    public void FocusingAColourSwatchSetsTheHerosColour()
    {
        HeroSelect hub = Hub(EVE);
        GameDataSave.HeroAttribute eve = GameDataSave.currPlayerData.GetHeroAttributeForSid(EVE);
        // colorSid is set before the page activates, so the page's start focuses the matching
        // swatch. Sid 2 gives the second swatch, and Left to the first gives sid 1, so swatch i
        // stands for sid i + 1 here.
        eve.colorSid = 2;
        GameObject go = new GameObject("colour");
        go.SetActive(false);
        SelectMenu menu = go.AddComponent<SelectMenu>();
        HeroInfoColor page = go.AddComponent<HeroInfoColor>();
        page._heroSelect = hub;
        page._selectMenu = menu;
        page._heroInfoColorItem = new HeroInfoColorItem[3];
        for (int i = 0; i != 3; ++i)
        {
            GameObject swatch = Child(go, "swatch" + i);
            swatch.AddComponent<SelectMenuItem>();
            page._heroInfoColorItem[i] = swatch.AddComponent<HeroInfoColorItem>();
            page._heroInfoColorItem[i]._colorImage = swatch.AddComponent<Image>();
            page._heroInfoColorItem[i]._heroColor = new GameDataSave.HeroColor();
        }
        SelectMenuItem first = page._heroInfoColorItem[0].GetComponent<SelectMenuItem>();
        SelectMenuItem second = page._heroInfoColorItem[1].GetComponent<SelectMenuItem>();
        // Only the first two swatches are linked to each other; the third has no neighbours and
        // ends up hidden.
        first._right = second;
        second._left = first;
        menu._root = first;
        go.SetActive(true);
        EngineHost.Frame();
        Assert.Same(second, menu.current);
        Assert.False(page._heroInfoColorItem[2].gameObject.activeSelf);

        page.Input(Code.Left);
        EngineHost.Frame();
        Assert.Equal(1, eve.colorSid);
        page.Input(Code.Right);
        EngineHost.Frame();
        Assert.Equal(2, eve.colorSid);
        Assert.Empty(TestWorld.Exceptions());
    }

    /// <summary>One node of the role upgrade tree, laid out as the menu prefab would be.</summary>
    static RoleUpgradeItem Role(GameObject menu, string name, float x)
    {
        GameObject go = Child(menu, name);
        // Nodes are spread along x and given colliders, matching the layout the real menu uses.
        go.transform.position = new Vector3(x, 0, 0);
        go.AddComponent<SelectMenuItem>();
        go.AddComponent<BoxCollider>();
        RoleUpgradeItem item = go.AddComponent<RoleUpgradeItem>();
        item._name = name;
        item._roleIcon = Child(go, "icon").AddComponent<SpriteRenderer>();
        item._levelValue = Child(go, "cost").AddComponent<TextMesh>();
        item._maxTag = Child(go, "max").transform;
        // Four level entries, each with three star positions, are given to every node.
        item._levelInfos = new RoleUpgradeItem.LevelInfo[4];
        item._RUstartPosLists = new RUstartPosList[4];
        for (int i = 0; i != 4; ++i)
        {
            item._levelInfos[i] = new RoleUpgradeItem.LevelInfo();
            item._RUstartPosLists[i] = Child(go, "stars" + i).AddComponent<RUstartPosList>();
            item._RUstartPosLists[i]._startPos = new[] { Child(go, "s").transform, Child(go, "s").transform, Child(go, "s").transform };
        }
        // No branches by default; the fact later gives slime a link to bat.
        item._branch = new RoleUpgradeItem.Link[0];
        // Trigger indices: 0 for upgrade, 1 for too few caps, 2 for unlock.
        Listen(go, TS._升级UI__升级, TS._升级UI__瓶盖不足, TS._升级UI__解锁);
        return item;
    }

    static GameDataSave.RoleInfo RoleInfo(string name, bool unlock, params int[] prices)
    {
        // maxLevel is the number of prices given, and price i becomes levelData[i].upgradeValue.
        // For example, slime with 100, 200, 300 gets maxLevel 3.
        var info = new GameDataSave.RoleInfo { name = name, unlock = unlock, maxLevel = prices.Length, levelData = new GameDataSave.RoleLevel[prices.Length] };
        for (int i = 0; i != prices.Length; ++i)
            info.levelData[i] = new GameDataSave.RoleLevel { upgradeValue = prices[i] };
        return info;
    }

    /// <summary>Upgrade spends the caps, raises the role and opens the branch of level 1; too few caps refuse.</summary>
    [Fact]
    public void RoleUpgradeTakesCapsRaisesTheLevelAndOpensTheBranch()
    {
        var monsters = new GameDataSave.MonsterSlot { roleInfo = new[] { RoleInfo("slime", true, 100, 200, 300), RoleInfo("bat", false, 50, 80) } };
        var xml = new System.IO.StringWriter();
        new System.Xml.Serialization.XmlSerializer(typeof(GameDataSave.MonsterSlot)).Serialize(xml, monsters);
        // The monster data is serialised to XML and registered as the "data/MonsterSlot" text
        // resource for the upgrade manager to load.
        EngineHost.RegisterResource("data/MonsterSlot", new TextAsset(xml.ToString()));

        GameObject go = new GameObject("upgrade");
        go.SetActive(false);
        SelectMenu menu = go.AddComponent<SelectMenu>();
        RoleUpgradeManage manage = go.AddComponent<RoleUpgradeManage>();
        manage._sceneCap = Child(go, "caps").AddComponent<Text>();
        RoleUpgradeItem slime = Role(go, "slime", 0);
        RoleUpgradeItem bat = Role(go, "bat", 5);
        // bat opens once slime reaches level 1.
        slime._branch = new[] { new RoleUpgradeItem.Link { _linkItem = bat, _levelOpen = 1 } };
        menu._root = slime.GetComponent<SelectMenuItem>();
        go.SetActive(true);
        EngineHost.Frame();
        // Caps are set after activation and the frame, so startup cannot replace the 150.
        GameDataSave.currCap = 150;

        // Slime's first price is 100, so 150 drops to 50. Slime reaches level 1, which opens bat,
        // marks it unlocked in the save and shows its first price of 50.
        manage.Upgrade();
        EngineHost.Frame();
        Assert.Equal(50, GameDataSave.currCap);
        Assert.Equal("50", manage._sceneCap.text);
        Assert.Equal(1, slime._roleInfo.currentLevel);
        Assert.Equal(1, Heard(slime.GetComponent<UnityAI>(), 0));
        Assert.True(bat.gameObject.activeSelf);
        Assert.True(GameDataSave.currMonsterData.roleInfo[1].unlock);
        Assert.Equal("50", bat._levelValue.text);

        // The next price of 200 is more than the 50 left, so this Upgrade refuses and only the
        // too-few-caps trigger (index 1) counts.
        manage.Upgrade();
        EngineHost.Frame();
        Assert.Equal(50, GameDataSave.currCap);
        Assert.Equal(1, slime._roleInfo.currentLevel);
        Assert.Equal(1, Heard(slime.GetComponent<UnityAI>(), 1));
        Assert.Empty(TestWorld.Exceptions());
    }

    /// <summary>A fight takes 10 stamina or refuses; time away and time in game refill it; the labels follow.</summary>
    [Fact]
    public void FightTakesStaminaAndTimeRefillsIt()
    {
        GameObject fight = new GameObject("fight");
        fight.SetActive(false);
        FightLoadCtrl ctrl = fight.AddComponent<FightLoadCtrl>();
        ctrl._defaultCamera = Child(fight, "camera").AddComponent<Camera>();
        // Only the not-enough-stamina trigger is listened for, at index 0.
        UnityAI fightAi = Listen(fight, TS._事件触发__体力不足);
        fight.SetActive(true);
        EngineHost.Frame();
        // Activating the fight took its 10 points, leaving 90.
        Assert.Equal(90, GameDataSave.currPlayerData._VIT);

        // 5 is below the 10 a fight needs, so the copy made next refuses and leaves 5.
        GameDataSave.currPlayerData._VIT = 5;
        // Instantiating the active object starts a second FightLoadCtrl, copying its script and
        // listener as well.
        GameObject again = Object.Instantiate(fight);
        EngineHost.Frame();
        Assert.Equal(5, GameDataSave.currPlayerData._VIT);
        Assert.Equal(1, Heard(again.GetComponent<UnityAI>(), 0));

        // 275 s away give 3 points; the sign-in saves them, and a second sign-in gives them no more.
        GameDataSave.currPlayerData._VIT = 50;
        GameDataSave.currPlayerData.vitTime = System.DateTime.Now.AddSeconds(-275);
        CD签到 signIn = Make<CD签到>("signIn");
        signIn.Vip签到();
        Assert.Equal(53, GameDataSave.currPlayerData._VIT);
        signIn.Vip签到();
        Assert.Equal(53, GameDataSave.currPlayerData._VIT);
        // Rest leaves 53 in place, so the points given by the sign-in hold beyond it.
        GameDataSave.Rest();
        Assert.Equal(53, GameDataSave.currPlayerData._VIT);

        GameObject top = new GameObject("top");
        top.SetActive(false);
        TopUiVitality bar = top.AddComponent<TopUiVitality>();
        bar._vitText = Child(top, "vit").AddComponent<Text>();
        bar._倒计时 = Child(top, "time").AddComponent<Text>();
        bar._倒计时面板 = Child(top, "panel").transform;
        top.SetActive(true);
        TimeBackstage.s_deltaTime = 0;
        EngineHost.RunSeconds(30.5f);
        // The label is the current and maximum stamina joined by " / ", with a trailing space.
        Assert.Equal("53 / 100 ", bar._vitText.text);
        Assert.Equal("59", bar._倒计时.text);
        Assert.True(bar._倒计时面板.gameObject.activeSelf);
        EngineHost.RunSeconds(60f);
        Assert.Equal("54 / 100 ", bar._vitText.text);

        // A long time away fills up to the maximum, and the panel goes.
        GameDataSave.currPlayerData.vitTime = System.DateTime.Now.AddHours(-5);
        signIn.Vip签到();
        Assert.Equal(100, GameDataSave.currPlayerData._VIT);
        EngineHost.Frame();
        Assert.Equal("100 / 100 ", bar._vitText.text);
        Assert.False(bar._倒计时面板.gameObject.activeSelf);
        Assert.Empty(TestWorld.Exceptions());
    }

    /// <summary>A claimable day is signed once; VipBuy creates the VIP, VipInfo shows it, its daily check drops it when it ends.</summary>
    [Fact]
    public void SignInClaimsADayOnceAndVipIsShownAndDroppedWhenItEnds()
    {
        SignData[] days = new SignData[2];
        for (int i = 0; i != 2; ++i)
        {
            GameObject cell = new GameObject("day" + (i + 1));
            cell.SetActive(false);
            days[i] = cell.AddComponent<SignData>();
            // Each cell holds its day number, 1 and 2. It listens to three order triggers and the
            // done trigger, at indices 0 to 3.
            days[i]._data = i + 1;
            Listen(cell, TS._事件顺序__0, TS._事件顺序__1, TS._事件顺序__2, TS._事件触发__完成);
            cell.SetActive(true);
        }
        EngineHost.Frame();
        UnityAI day1 = days[0].GetComponent<UnityAI>();
        // At start, day 1 hears order trigger 2 and day 2 hears order trigger 0, the two different
        // states shown before anything is claimed.
        Assert.Equal(1, Heard(day1, 2));
        Assert.Equal(1, Heard(days[1].GetComponent<UnityAI>(), 0));
        // The second Sign on the same day is refused. Only one done trigger (index 3) counts, and
        // d[0] moves to 2.
        days[0].Sign();
        days[0].Sign();
        EngineHost.Frame();
        Assert.Equal(2, GameDataSave.currPlayerData._sign.d[0]);
        Assert.Equal(1, Heard(day1, 3));
        Assert.Equal(1, Heard(day1, 1));

        GameObject info = new GameObject("vipInfo");
        info.SetActive(false);
        VipInfo vipInfo = info.AddComponent<VipInfo>();
        vipInfo._node = Child(info, "icon").AddComponent<RectTransform>();
        vipInfo._txt = Child(info, "level").AddComponent<Text>();
        info.SetActive(true);
        EngineHost.Frame();
        // With no VIP yet, the icon is hidden.
        Assert.False(vipInfo._node.gameObject.activeSelf);
        Make<VipBuy>("vipBuy").Buy();
        EngineHost.Frame();
        Assert.Equal("1", vipInfo._txt.text);
        Assert.True(vipInfo._node.gameObject.activeSelf);

        // The sign-in gives the VIP's daily values once a day, and drops the VIP when it has ended.
        CD签到 signIn = Make<CD签到>("signIn");
        TestWorld.Ai(signIn.gameObject, true);
        // The VIP's daily values come from a VipData on the sign-in object; here it is 5 caps a
        // day.
        VipData daily = signIn.gameObject.AddComponent<VipData>();
        daily.dayCap = 5;
        Assert.Equal(1, signIn.当前天数());
        // Two sign-ins on the same day give 5 caps in all, not 10.
        signIn.Vip签到();
        signIn.Vip签到();
        Assert.Equal(5, GameDataSave.currCap);
        // An end time in the past makes the next sign-in remove the VIP, setting _vip to null.
        GameDataSave.currPlayerData._vip.endTime = System.DateTime.Now.AddMinutes(-1);
        signIn.Vip签到();
        Assert.Null(GameDataSave.currPlayerData._vip);
        // VipInfo only hides its icon once a frame has run after the VIP is gone.
        EngineHost.Frame();
        Assert.False(vipInfo._node.gameObject.activeSelf);
        Assert.Empty(TestWorld.Exceptions());
    }
}
