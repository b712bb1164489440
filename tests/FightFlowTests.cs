/*
 * Drives game scripts through the stub engine to check the fight flow: a room's goal panel and the
 * jump to the Fightload scene, the defeat panel's revives and relay, the HUD bars, bottle heals
 * and HP limits, and the tutorial mask and hero trials. Most tests build objects inactive, set
 * their fields, then activate them so Awake and OnEnable see the data, and advance time with
 * EngineHost frames before asserting. Script AIs are built from event groups and triggers.
 * Recorder objects pair triggers with values through On, and Seen reads those values back.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Flow2Kit;
using T = ThreadDefine.TriggerSelect;

/// <summary>Room select and fight load, defeat, the HUD, healing and the tutorial.</summary>
public class FightFlowTests
{
    /// <summary>
    /// xUnit makes a new instance for every test, so this reset runs before each one.
    /// </summary>
    public FightFlowTests() { TestWorld.Reset(); }

    /// <summary>
    /// Builds a UAiCallFunction event that names a component type and a method as strings; a
    /// missing value is sent as 0, so every call event carries the same four data items.
    /// </summary>
    static UnityAIEventData Call(string component, string method, object value = null)
    {
        return TestWorld.Event("UAiCallFunction", component, method, 0, value ?? 0);
    }

    [Fact]
    public void RoomShowsItsGoalsThenLoadsItsChapterAndChargesStamina()
    {
        // Only EVE is owned, which is why the fight later holds a single hero state.
        Heroes("EVE");
        GameDataSave.currSceneData._sceneState[1].star[1] = 1;
        // Registers the chapter prefab at the path _场景文件S names; loading the fight instantiates
        // it, hence the "1-2(Clone)" lookup and s_sceneId 12 further down.
        TestWorld.Prefab("chapter/1-2", p =>
        {
            MapNodeSceneCtrl chapter = p.AddComponent<MapNodeSceneCtrl>();
            chapter._sceneId = 12;
            chapter._sceneName = "bridge";
        });
        Camera placeholder = null;
        // The Fightload builder runs when that scene loads; the chained assignment keeps the same
        // Camera that goes into _defaultCamera, so the test can check it gets switched off.
        EngineHost.RegisterScene("Fightload", () =>
        {
            GameObject load = new GameObject("Fightload");
            load.SetActive(false);
            placeholder = load.AddComponent<FightLoadCtrl>()._defaultCamera = Child<Camera>(load, "camera");
            load.SetActive(true);
        });

        GameObject room = new GameObject("room 1-2");
        // Built inactive so Awake and OnEnable run only after the settings and goal fields below
        // are set, as in Unity, where components of an inactive object do not wake.
        room.SetActive(false);
        C战斗房间设置 settings = room.AddComponent<C战斗房间设置>();
        settings._房间ID = 2;
        settings._场景文件S = "chapter/1-2";
        GKTJ关卡条件显示 goals = room.AddComponent<GKTJ关卡条件显示>();
        goals._场景名 = "Bridge";
        goals._建议等级 = "5";
        goals._星 = new[] { "no hit", "in 60 s" };
        goals._星1仅一次 = true;
        goals._星1仅一次内容完成后 = "done";
        // Group 1 of the room's AI calls ApplyToCurrntFIght and then 应用关卡条件显示, each looked up by
        // name.
        TestWorld.Ai(room, true, TestWorld.Group(1, Call("C战斗房间设置", "ApplyToCurrntFIght"), Call("GKTJ关卡条件显示", "应用关卡条件显示")));
        room.SetActive(true);
        EngineHost.Frame();

        GameObject panel = new GameObject("conditions");
        panel.SetActive(false);
        _关卡条件显示 show = panel.AddComponent<_关卡条件显示>();
        show._starList = new UnityAI[3];
        show._星 = new Text[3];
        for (int i = 0; i != 3; ++i)
        {
            // Each star's recorder maps T._事件触发__满足, T._事件触发__不足 and T._事件触发__关闭 to 1, 2 and 3,
            // and the once-only trigger to 4, read with Seen(ai, 1).
            show._starList[i] = Recorder(new GameObject("star" + i), On(T._事件触发__满足, 1), On(T._事件触发__不足, 2), On(T._事件触发__关闭, 3),
                On(T._事件触发__仅是一次_非第一次完成, 4, 1));
            show._星[i] = Child<Text>(panel, "text" + i);
        }
        show._场景名 = Child<Text>(panel, "name");
        show._建议等级 = Child<Text>(panel, "level");
        show._场景图 = Child<Image>(panel, "picture");
        panel.SetActive(true);
        EngineHost.RunFrames(2);

        Assert.Equal("Bridge", show._场景名.text);
        Assert.Equal("5", show._建议等级.text);
        // Goal strings exist for two stars only, so the asserts expect 1, 2 and 3 in turn: star 0
        // gets 满足, star 1 不足, and star 2, with no goal string, 关闭.
        Assert.Equal(new[] { 1, 2, 3 }, System.Array.ConvertAll(show._starList, ai => Seen(ai)));
        // With _星1仅一次 set and the stored star value above, the first star gets the once-only
        // trigger (4) and shows the _星1仅一次内容完成后 text "done" in place of "no hit".
        Assert.Equal(4, Seen(show._starList[0], 1));
        Assert.Equal("done", show._星[0].text);
        Assert.Equal("in 60 s", show._星[1].text);

        // LoadFightScene is given a null object; the three frames leave time for the scene load,
        // which the world runs at the end of a frame after destroys, and for the Fightload
        // builder.
        TestWorld.Ai(new GameObject("start"), true, TestWorld.Group(1, TestWorld.Event("LoadFightScene", (Object)null)));
        EngineHost.RunFrames(3);
        Assert.Equal("Fightload", EngineHost.loadedScene);
        Assert.NotNull(GameObject.Find("1-2(Clone)"));
        Assert.Equal(12, FightLoadCtrl.s_sceneId);
        Assert.Equal(2, C战斗房间设置.currentRomID);
        Assert.False(placeholder.enabled);
        // One hero state, as only EVE was owned.
        Assert.Single(FightLoadCtrl.s_currentFightheroState);
        Assert.Empty(TestWorld.Exceptions());
    }

    /// <summary>
    /// The defeat panel of a fight with EVE (chosen, falls) and YUMIKO owned, CORA locked; each slot's
    /// script marks 1 dead / 2 alive / 3 locked and calls ReviveHero.Touch on a click, as the panel's data does.
    /// </summary>
    static Defeat DefeatPanel(out ReviveHero eve, out ReviveHero yumiko)
    {
        Heroes("EVE", "YUMIKO");
        // Hero states are keyed by Animator.StringToHash of the hero name; IsDeath and the relay's
        // _heroSid are checked against the same hash.
        FightLoadCtrl.s_currentFightheroState = new System.Collections.Generic.List<FightLoadCtrl.HeroState>
        {
            new FightLoadCtrl.HeroState { heroId = Animator.StringToHash("EVE") },
            new FightLoadCtrl.HeroState { heroId = Animator.StringToHash("YUMIKO") },
        };
        GameObject go = new GameObject("defeat");
        go.SetActive(false);
        Defeat defeat = go.AddComponent<Defeat>();
        defeat._reviveValue = new[] { Child<Text>(go, "price") };
        defeat._reviveAllValue = new[] { Child<Text>(go, "total") };
        string[] names = { "EVE", "YUMIKO", "CORA" };
        defeat._heroFightStates = new Defeat.HeroFightState[3];
        ReviveHero[] slots = new ReviveHero[3];
        for (int i = 0; i != 3; ++i)
        {
            GameObject slot = new GameObject(names[i]);
            slot.SetActive(false);
            // Slots sit 100 apart on x (0, 100, 200); the first defeat test expects EVE's slot at
            // x 100 once the panel has opened.
            slot.AddComponent<RectTransform>().position = new Vector3(100 * i, 0, 0);
            slots[i] = slot.AddComponent<ReviveHero>();
            slots[i]._heroName = names[i];
            // Every slot costs 30 crystals: one fallen hero costs 30, two cost 60.
            slots[i]._unlockSj = 30;
            slots[i]._defeat = defeat;
            UnityAI ai = Recorder(slot, On(T._复活__死亡, 1), On(T._复活__活着, 2), On(T._复活__未解锁, 3),
                TestWorld.OnTrigger(9, T._触摸__点击_左键, Call("ReviveHero", "Touch")));
            slot.SetActive(true);
            defeat._heroFightStates[i] = new Defeat.HeroFightState { ai = ai, heroName = names[i] };
        }
        // The panel recorder stores 1 to 4 for T._复活__复活成功, T._解锁英雄__水晶不足, T._复活__所有复活成功 and
        // T._复活__接力成功, and, read with Seen(panel, 1), 1 to 3 for the three selection triggers, so
        // both the outcome and the last selection can be checked.
        Recorder(go, On(T._复活__复活成功, 1), On(T._解锁英雄__水晶不足, 2), On(T._复活__所有复活成功, 3), On(T._复活__接力成功, 4),
            On(T._复活__选中_已触锁_死亡, 1, 1), On(T._复活__选中_已触锁_活着, 2, 1), On(T._复活__选中_未解锁, 3, 1));
        go.SetActive(true);
        EngineHost.RunFrames(2);
        eve = slots[0];
        yumiko = slots[1];
        return defeat;
    }

    [Fact]
    public void DefeatMarksTheFallenHeroThenRevivesForCrystalsAndRelays()
    {
        Defeat defeat = DefeatPanel(out ReviveHero eve, out ReviveHero yumiko);
        UnityAI panel = defeat.GetComponent<UnityAI>();
        // EVE fallen (1), YUMIKO alive (2), CORA locked (3); YUMIKO is the hero left for a relay.
        Assert.Equal(new[] { 1, 2, 3 }, System.Array.ConvertAll(defeat._heroFightStates, h => Seen(h.ai)));
        Assert.True(defeat._有接力);
        Assert.Same(yumiko, defeat._lastReviveHero);
        Assert.Equal(new Vector3(100, 0, 0), eve.transform.position);
        // Revive-all price: only EVE is down, so 1 × 30 = 30.
        Assert.Equal("30", defeat._reviveAllValue[0].text);

        // Selecting EVE fires the selected-and-dead trigger (1 under Seen(panel, 1)) and shows her
        // single price of 30.
        eve.Touch();
        EngineHost.Frame();
        Assert.Equal(1, Seen(panel, 1));
        Assert.Equal("30", defeat._reviveValue[0].text);
        GameDataSave.currSj = 45;
        // 45 − 30 = 15 crystals left; the panel reports 1 and EVE's slot now reads alive (2).
        defeat.点击复活();
        EngineHost.Frame();
        Assert.Equal(15, GameDataSave.currSj);
        Assert.Equal(1, Seen(panel));
        Assert.Equal(2, Seen(eve.GetComponent<UnityAI>()));

        // Relay: selecting YUMIKO and confirming makes her hash the current hero sid, and the
        // panel reports 4.
        yumiko.Touch();
        defeat.点击按力();
        EngineHost.Frame();
        Assert.Equal(Animator.StringToHash("YUMIKO"), GameDataSave.currPlayerData._heroSid);
        Assert.Equal(4, Seen(panel));
        Assert.Empty(TestWorld.Exceptions());
    }

    [Fact]
    public void RevivesRefuseWithoutTheirPriceAndSpendOnlyWhatTheyCost()
    {
        Defeat defeat = DefeatPanel(out ReviveHero eve, out ReviveHero yumiko);
        UnityAI panel = defeat.GetComponent<UnityAI>();
        eve.Touch();
        // 29 is one short of the 30 price, so both the single and the all revive are refused, the
        // panel reports 2 and no crystals are spent.
        GameDataSave.currSj = 29;
        defeat.点击复活();
        defeat.ReviveAllAndEvent();
        EngineHost.Frame();
        Assert.Equal(2, Seen(panel));
        Assert.Equal(29, GameDataSave.currSj);
        Assert.True(defeat.IsDeath(Animator.StringToHash("EVE")));

        // Before _revive is set this leaves EVE dead; with 2 it uses one (2 → 1) and revives her.
        defeat.VIP复活();
        Assert.True(defeat.IsDeath(Animator.StringToHash("EVE")));
        GameDataSave.currPlayerData._revive = 2;
        defeat.VIP复活();
        Assert.Equal(1, GameDataSave.currPlayerData._revive);
        Assert.False(defeat.IsDeath(Animator.StringToHash("EVE")));

        FightLoadCtrl.s_currentFightheroState[0].death = true;
        // The free single revive takes neither _revive nor crystals: they stay at 1 and 29.
        defeat.单一免费复活();
        Assert.False(defeat.IsDeath(Animator.StringToHash("EVE")));
        Assert.Equal(1, GameDataSave.currPlayerData._revive);
        Assert.Equal(29, GameDataSave.currSj);

        FightLoadCtrl.s_currentFightheroState[0].death = true;
        FightLoadCtrl.s_currentFightheroState[1].death = true;
        GameDataSave.currSj = 60;
        // Two fallen heroes at 30 each: 60 − 60 = 0 crystals, and the panel reports 3.
        defeat.ReviveAllAndEvent();
        EngineHost.Frame();
        Assert.Equal(0, GameDataSave.currSj);
        Assert.Equal(3, Seen(panel));
        Assert.False(defeat.IsDeath(Animator.StringToHash("YUMIKO")));
        Assert.Empty(TestWorld.Exceptions());
    }

    /// <summary>A bar prefab: Hp with front/back fills and size, a name/level/bottle block, and the link T.</summary>
    static GameObject Bar<TLink>(string path) where TLink : UiHpLink
    {
        // Registered as a prefab at path. The HUD test expects width maxHP × _hpScale (200 × 2 =
        // 400 for the player), and the back fill still at 1 one frame after a hit but down to the
        // front's value after a second.
        return TestWorld.Prefab(path, p =>
        {
            p.AddComponent<RectTransform>();
            p.AddComponent<TLink>();
            Hp hp = p.AddComponent<Hp>();
            hp._hpFillAmount = Child<Image>(p, "front");
            hp._hpBgFillAmount = Child<Image>(p, "back");
            hp._hpSize = Child<RectTransform>(p, "size");
            hp._hpScale = 2;
            hp._startTime = 0.5f;
            hp._decHpBgSpeed = 10;
            HpInfoLink info = p.AddComponent<HpInfoLink>();
            info._name = Child<Text>(p, "name");
            info._lv = Child<Text>(p, "lv");
            info._bottle = Child<Text>(p, "bottle");
        });
    }

    static UnityAIEventData HpUi(GameObject bar, int anchor, string name)
    {
        // Anchor 0 puts the bar under FightUi._hpUiPos and 1 under _bossHpPos, as the later
        // GetChild lookups expect; name is the text the bar shows.
        return TestWorld.Event("UAiHpUi", true, (Object)null, Vector3.zero, bar, anchor, name);
    }

    /// <summary>ui/FightUI with the player and boss bar anchors.</summary>
    static void FightUiPrefab()
    {
        TestWorld.Prefab("ui/FightUI", p =>
        {
            p.AddComponent<RectTransform>();
            FightUi ui = TestWorld.Ai<FightUi>(p, true);
            ui._hpUiPos = Child<RectTransform>(p, "playerBars");
            ui._bossHpPos = Child<RectTransform>(p, "bossBars");
        });
    }

    /// <summary>The scene player (PlayerAi, maxHP 200, 3 bottles) under a scene node, running the given groups.</summary>
    static PlayerAi Player(GameObject node, params AiThreadSrcData.EventGroup[] groups)
    {
        GameObject go = new GameObject("player");
        go.SetActive(false);
        go.transform.SetParent(node.transform);
        // HP 200 and three bottles in user data slot 4 are set while the object is inactive, so
        // they are in place before the AI wakes.
        PlayerAi player = TestWorld.Ai<PlayerAi>(go, false, groups);
        player.__hp = 200;
        player._unityAiLinkData._userData[4] = 3;
        go.SetActive(true);
        return player;
    }

    [Fact]
    public void HudBarsFollowPlayerBossAndHeroAndTheFightUiHides()
    {
        Heroes("EVE");
        // currExp 30 of nextExp 100 gives the exp bar's 0.3 fill.
        GameDataSave.HeroAttribute hero = GameDataSave.currPlayerData.GetPlayerHeroAttribute();
        hero.attLevel.currExp = 30;
        hero.attLevel.nextExp = 100;
        FightUiPrefab();
        GameObject playerBar = Bar<UiHpLinkPlayer>("ui/playerBar"), bossBar = Bar<UiHpLinkBoss>("ui/bossBar");
        GameObject expBar = TestWorld.Prefab("ui/expBar", p =>
        {
            p.AddComponent<RectTransform>();
            p.AddComponent<UiHpLinkExp>();
            ExpUI exp = p.AddComponent<ExpUI>();
            exp._hpFillAmount = Child<Image>(p, "front");
            exp._hpBgFillAmount = Child<Image>(p, "back");
            exp._lv = Child<Text>(p, "lv");
            exp._addHpSpeed = 10;
        });
        GameObject node = TestWorld.SceneNode();
        PlayerAi player = Player(node,
            TestWorld.Group(1, TestWorld.Event("UAiSetCurrentToPlayer"), HpUi(playerBar, 0, "EVE"), HpUi(expBar, 0, "EVE")),
            TestWorld.OnTrigger(2, T._输入__Back, TestWorld.Event("UAiFightUIShowAndHide", 1)),
            TestWorld.OnTrigger(3, T._输入__Start, TestWorld.Event("UAiFightUIShowAndHide", 0)),
            On(T._事件触发__角色升级, 7, 5));
        player._unityAiLinkData._userData[5] = 0;
        GameObject bossGo = new GameObject("boss");
        bossGo.transform.SetParent(node.transform);
        bossGo.SetActive(false);
        UnityAI boss = TestWorld.Ai(bossGo, false, TestWorld.Group(1, HpUi(bossBar, 1, "Golem")));
        boss.__hp = 500;
        bossGo.SetActive(true);
        EngineHost.RunFrames(30);

        FightUi fightUi = node.GetComponent<MapNodeSceneCtrl>().fightUiAi;
        // The player bar and the exp bar are children 0 and 1 of the player anchor, in the order
        // group 1 created them.
        Hp playerHp = fightUi._hpUiPos.GetChild(0).GetComponent<Hp>(), bossHp = fightUi._bossHpPos.GetChild(0).GetComponent<Hp>();
        HpInfoLink playerInfo = playerHp.GetComponent<HpInfoLink>();
        // 400 = 200 × _hpScale 2; the boss's 1000 = 500 × 2.
        Assert.Equal(400, playerHp._hpSize.sizeDelta.x);
        Assert.Equal(1000, bossHp._hpSize.sizeDelta.x);
        Assert.Equal(1f, playerHp._hpFillAmount.fillAmount);
        // The asserts expect the name lower-cased from "EVE", level 0 and the three bottles.
        Assert.Equal(new[] { "eve", "0", "3" }, new[] { playerInfo._name.text, playerInfo._lv.text, playerInfo._bottle.text });
        Assert.Equal("Golem", bossHp.GetComponent<HpInfoLink>()._name.text);
        ExpUI exp = fightUi._hpUiPos.GetChild(1).GetComponent<ExpUI>();
        Assert.Equal(0.3f, exp._hpFillAmount.fillAmount, 3);
        Assert.Equal("1", exp._lv.text);

        // 50 of 200 and 125 of 500 both give a 0.25 front fill; the back fill stays at 1 for this
        // frame and reaches 0.25 within a second.
        player.HP = 50;
        boss.HP = 125;
        player.userData[4] = 2;
        EngineHost.Frame();
        Assert.Equal(0.25f, playerHp._hpFillAmount.fillAmount);
        Assert.Equal(1f, playerHp._hpBgFillAmount.fillAmount);
        Assert.Equal(0.25f, bossHp._hpFillAmount.fillAmount);
        Assert.Equal("2", playerInfo._bottle.text);
        EngineHost.RunSeconds(1f);
        Assert.Equal(0.25f, playerHp._hpBgFillAmount.fillAmount);

        // Raising the hero's level: the exp bar, which shows level plus one, reads 2, and the
        // level-up trigger's On entry stores 7, read with Seen(player, 5).
        hero.level = 1;
        EngineHost.RunFrames(2);
        Assert.Equal("2", exp._lv.text);
        Assert.Equal(7, Seen(player, 5));

        // Back sends UAiFightUIShowAndHide 1, which hides the fight UI object; Start sends 0 and
        // shows it again.
        player.Trigger(GameEnum.TriggerSource.Input, T._输入__Back);
        EngineHost.RunFrames(2);
        Assert.False(fightUi.gameObject.activeSelf);
        player.Trigger(GameEnum.TriggerSource.Input, T._输入__Start);
        EngineHost.RunFrames(2);
        Assert.True(fightUi.gameObject.activeSelf);
        Assert.Empty(TestWorld.Exceptions());
    }

    [Fact]
    public void BottleHealsAtOnceThenOverTime()
    {
        GameObject node = TestWorld.SceneNode();
        PlayerAi player = Player(node,
            TestWorld.Group(1, TestWorld.Event("UAiSetCurrentToPlayer"), TestWorld.Event("UAiSetHp", 0, 100)),
            TestWorld.OnTrigger(2, T._输入__Y_补血, TestWorld.Event("UAiUserData", 4, 1, (int)DataList.VAROP._累减),
                TestWorld.Event("UAiSupplyHP", 30, 0f, 10, 3)));
        // Group 1 sets HP to 100 with UAiSetHp mode 0.
        EngineHost.RunFrames(2);
        Assert.Equal(100, player.HP);

        // The Y input takes one bottle (3 → 2) and UAiSupplyHP heals 30 at once; over the next
        // frames 3 ticks of 10 bring HP to 100 + 30 + 30 = 160, after which SupplyHP is disabled.
        player.Trigger(GameEnum.TriggerSource.Input, T._输入__Y_补血);
        Assert.Equal(130, player.HP);
        Assert.Equal(2, (int)player.userData[4]);
        EngineHost.RunFrames(5);
        Assert.Equal(160, player.HP);
        Assert.False(player.GetComponent<SupplyHP>().enabled);
        Assert.Empty(TestWorld.Exceptions());
    }

    [Theory]
    [InlineData(180, "UAiSupplyHPScale", 200)]  // ceil(200 x 0.25) stops at maxHP
    [InlineData(50, "set", 200)]                // UAiSetHp set 500: capped
    [InlineData(50, "add", 0)]                  // UAiSetHp add -80: floored at 0
    [InlineData(50, "add+", 200)]               // UAiSetHp add 400: capped
    public void HealsAndHpWritesStayWithinZeroAndMaxHp(int start, string how, int expected)
    {
        // Each case sets HP to start, fires the Y input once and gives the heal five frames; the
        // result must stay between 0 and maxHP 200.
        UnityAIEventData heal;
        switch (how)
        {
            case "UAiSupplyHPScale": heal = TestWorld.Event("UAiSupplyHPScale", 0.25f, 0f, 10, 3); break;
            case "set": heal = TestWorld.Event("UAiSetHp", 0, 500); break;
            case "add": heal = TestWorld.Event("UAiSetHp", 1, -80); break;
            // Any other value of how, here "add+", falls to the add-400 write: 50 + 400, capped at
            // 200.
            default: heal = TestWorld.Event("UAiSetHp", 1, 400); break;
        }
        GameObject node = TestWorld.SceneNode();
        PlayerAi player = Player(node, TestWorld.Group(1, TestWorld.Event("UAiSetCurrentToPlayer"), TestWorld.Event("UAiSetHp", 0, start)),
            TestWorld.OnTrigger(2, T._输入__Y_补血, heal));
        EngineHost.RunFrames(2);
        player.Trigger(GameEnum.TriggerSource.Input, T._输入__Y_补血);
        EngineHost.RunFrames(5);
        Assert.Equal(expected, player.HP);
        Assert.Empty(TestWorld.Exceptions());
    }

    [Fact]
    public void TutorialMaskPassesClicksOnlyAtItsTargetAndTrialsStartForHeroesNotOwned()
    {
        GameObject target = new GameObject("accessory");
        target.SetActive(false);
        target.AddComponent<RectTransform>().position = new Vector3(400, 300, 0);
        // The target registers under the tutorial name "饰品1", the same name the mask's RawData
        // refers to.
        target.AddComponent<TutorialDefine>()._defineName = "饰品1";
        UnityAI targetAi = Recorder(target, On(T._触摸__教程点击, 1));
        target.SetActive(true);

        GameObject mask = new GameObject("mask");
        mask.SetActive(false);
        mask.AddComponent<RawImage>();
        RawImageSeal seal = mask.AddComponent<RawImageSeal>();
        seal._delayUpdate = 0;
        seal._rawData = new[] { new RawImageSeal.RawData { _posText = new Texture2D(64, 64), _tutorialDefineName = "饰品1", _tutorialTirgger = true,
            _selectScale = 0.5f, _同步位置 = new RectTransform[0] } };
        seal._eventAI = Recorder(mask, On(T._选择菜单__点击, 1));
        mask.SetActive(true);
        EngineHost.RunFrames(3);
        // While the mask's step is open, IsSkipColliderTouch reports true.
        Assert.True(TutorialDefineMamge.IsSkipColliderTouch());

        // A press at (10, 10), far from the target at (400, 300): the mask still takes raycasts
        // there and its event AI records nothing.
        EngineHost.mousePosition = new Vector3(10, 10, 0);
        EngineHost.SetMouseButton(0, true);
        EngineHost.Frame();
        Assert.True(seal.IsRaycastLocationValid(new Vector2(10, 10), null));
        Assert.Equal(0, Seen(seal._eventAI));
        EngineHost.SetMouseButton(0, false);
        EngineHost.Frame();
        // Release, then press again; the asserts expect the raycast to pass at (410, 290) next to
        // the target, the collider skip to end, and one frame later both the target's T._触摸__教程点击
        // and the mask's T._选择菜单__点击.
        EngineHost.SetMouseButton(0, true);
        EngineHost.Frame();
        Assert.False(seal.IsRaycastLocationValid(new Vector2(410, 290), null));
        Assert.False(TutorialDefineMamge.IsSkipColliderTouch());
        EngineHost.Frame();
        Assert.Equal(1, Seen(targetAi));
        Assert.Equal(1, Seen(seal._eventAI));

        // Only YUMIKO is owned, so the EVE trial check passes and the YUMIKO one does not; on the
        // next frame the trial AI has seen T._事件顺序__0 but not T._事件顺序__1.
        Heroes("YUMIKO");
        GameObject trial = new GameObject("trial");
        TuCtrl tu = trial.AddComponent<TuCtrl>();
        UnityAI trialAi = Recorder(trial, On(T._事件顺序__0, 1), On(T._事件顺序__1, 2, 1));
        Assert.True(tu.CheckEveTrialEvent(true));
        Assert.False(tu.CheckYumikoTrialEvent(true));
        EngineHost.Frame();
        Assert.Equal(1, Seen(trialAi));
        Assert.Equal(0, Seen(trialAi, 1));
        Assert.Empty(TestWorld.Exceptions());
    }
}
