/*
 * Runs fights in the test world and checks what they pay. A monster's UAiRandomCap drop, picked up
 * by the player, raises GameDataSave.currCap and the FightGetCap label, and the hero screen folds
 * a hero's own caps into that count. For stage clears, goal blocks in a DataList give BalanceTrack
 * its goals, and ClearancAdd events or direct fields set its counters. The J结算 panel stores one
 * star bit per met goal when it starts and pays the rewards when it is disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Flow2Kit;

/// <summary>Caps dropped in fight and carried to the hub, and the stage clear; heroes from Flow2Kit in MapTests.cs.</summary>
public class RewardTests
{
    public RewardTests() { TestWorld.Reset(); }

    [Fact]
    public void MonsterDropsCapsThePlayerPicksThemUpAndTheHeroScreenCollectsThem()
    {
        // Sets up the hero EVE through Flow2Kit; the character goal cases below compare against
        // this name.
        Heroes("EVE");
        GameObject small = EngineHost.CreatePrefab("smallCap");
        GameObject big = EngineHost.CreatePrefab("bigCap");
        foreach (GameObject cap in new[] { small, big })
        {
            cap.AddComponent<BoxCollider>();
            cap.AddComponent<CapTrack>();
        }
        // The drop table holds a 10 cap and a 1000 cap. The event's 12 ends as 12 caps, and no
        // 1000 cap appears.
        TestWorld.Prefab("data/RandomDrop", p => p.AddComponent<RandomDrop>()._capItem = new[]
        {
            new RandomDrop.CapItem { capValue = 10, capRes = small },
            new RandomDrop.CapItem { capValue = 1000, capRes = big },
        });
        GameObject node = TestWorld.SceneNode();
        GameObject player = new GameObject("player");
        player.transform.SetParent(node.transform);
        player.AddComponent<BoxCollider>();
        TestWorld.Ai(player, false, TestWorld.Group(1, TestWorld.Event("UAiSetCurrentToPlayer")));
        GameObject monster = new GameObject("monster");
        monster.transform.SetParent(node.transform);
        // Placed half a unit from the player; the asserts show that its drop is picked up within
        // three frames.
        monster.transform.position = new Vector3(0.5f, 0, 0);
        TestWorld.Ai(monster, false, TestWorld.Group(1, TestWorld.Event("UAiRandomCap", 100, 12, 0)));
        Text label = new GameObject("hud").AddComponent<FightGetCap>()._cap = new GameObject("text").AddComponent<Text>();

        EngineHost.RunFrames(3);

        Assert.Equal(12, GameDataSave.currCap);
        Assert.Equal("12", label.text);
        Assert.Null(GameObject.Find("bigCap(Clone)"));
        Assert.Empty(TestWorld.Exceptions());

        // Caps a hero's own data still holds join the shared caps on the hero screen.
        GameDataSave.currSceneData._cap = 3;
        // The shared 12 plus the 3 held in the scene data: opening HeroSelect leaves 15 shared and
        // 0 in the scene data.
        GameDataSave.SaveAll();
        GameObject hub = new GameObject("HeroSelect");
        hub.SetActive(false);
        HeroSelect heroSelect = hub.AddComponent<HeroSelect>();
        heroSelect._heroShowItems = new HeroSelectItem[0];
        heroSelect._heroItemRes = EngineHost.CreatePrefab("heroItem");
        hub.SetActive(true);
        Assert.Equal(15, GameDataSave.currCap);
        Assert.Equal(0, GameDataSave.currSceneData._cap);
    }

    /// <summary>A goal or reward block of the stage data: text, type, value, caps, crystals, stamina.</summary>
    static void Block(DataList data, int at, string doc, BalanceTrack.BalanceType type, object value, int cap, int sj, int tl)
    {
        // Slots at to at+5 take the text, type, value, caps, crystals and stamina. A null leaves
        // its slot unset, as for a goal that has no value.
        object[] values = { doc, (int)type, value, cap, sj, tl };
        for (int i = 0; i != values.Length; ++i)
        {
            if (values[i] != null) data[at + i] = TestWorld.Unit(values[i]);
        }
    }

    static UnityAIEventData Counts(bool roll, bool jump, bool attack, bool hit, bool kill)
    {
        // Each true flag adds one to the matching BalanceTrack counter, so the two events below
        // give 2 jumps and 1 kill.
        return TestWorld.Event("ClearancAdd", roll, jump, attack, hit, kill);
    }

    /// <summary>The result panel as the victory prefab holds it; Start runs on the next frame.</summary>
    static J结算 ResultPanel()
    {
        // Stays inactive until the three star AIs, reward AIs and texts exist. The 7 set below is
        // the extra cap paid on a first clear.
        GameObject go = new GameObject("结算");
        go.SetActive(false);
        TestWorld.Ai(go, true);
        J结算 panel = go.AddComponent<J结算>();
        panel._starList = new UnityAI[3];
        panel._奖励AI = new UnityAI[3];
        panel._星 = new Text[3];
        panel._奖励 = new Text[3];
        for (int i = 0; i != 3; ++i)
        {
            panel._starList[i] = TestWorld.Ai(new GameObject("star" + i), true);
            panel._奖励AI[i] = TestWorld.Ai(new GameObject("reward" + i), true);
            panel._星[i] = Child<Text>(go, "星" + i);
            panel._奖励[i] = Child<Text>(go, "奖励" + i);
        }
        panel._通关奖励值 = Child<Text>(go, "通关");
        panel._首通关奖励值 = Child<Text>(go, "首通关");
        panel._免费复活次数 = Child<Text>(go, "复活");
        panel._首次通关增加瓶盖 = 7;
        go.SetActive(true);
        return panel;
    }

    [Fact]
    public void StageClearRecordsTheMetGoalsOpensTheNextRoomAndPaysTheRewardsOnce()
    {
        Heroes("EVE");
        GameObject roomButton = new GameObject("room");
        // Area 1, room 1 becomes the current fight. In the scene state this is
        // _sceneState[1].rom[0], and rom[1] is the next room.
        C战斗房间设置 room = roomButton.AddComponent<C战斗房间设置>();
        room._区域ID = 1;
        room._房间ID = 1;
        room.ApplyToCurrntFIght();
        TestWorld.Prefab("android/结算跟踪", p => p.AddComponent<BalanceTrack>());
        DataList data = new DataList();
        Block(data, 0, "clear", BalanceTrack.BalanceType._无, null, 5, 0, 0);
        // Goal 1 needs fewer than 2 jumps and pays 3 crystals; goal 2 needs at least 1 kill and
        // pays 4 stamina.
        Block(data, 10, "under 2 jumps", BalanceTrack.BalanceType._跳跃次数低于多少, 2, 0, 3, 0);
        Block(data, 20, "1 kill", BalanceTrack.BalanceType._场景杀几个怪物以上, 1, 0, 0, 4);
        Block(data, 100, "first", BalanceTrack.BalanceType._无, null, 50, 0, 0);
        Block(data, 200, "every", BalanceTrack.BalanceType._无, null, 9, 2, 0);
        UnityAIEventData clearance = TestWorld.Event("UAiClearance");
        clearance._dataList = data;
        GameObject fight = new GameObject("fight");
        fight.transform.SetParent(TestWorld.SceneNode().transform);
        TestWorld.Ai(fight, false, TestWorld.Group(1, clearance,
            Counts(false, true, false, false, false), Counts(false, true, false, false, true)));
        // Jumps end at 2, which is not below 2, so goal 1 fails; the 1 kill meets goal 2.
        EngineHost.RunFrames(2);
        Assert.Equal(2, BalanceTrack.single._跳跃次数);
        Assert.Equal(1, BalanceTrack.single._场景杀);

        J结算 panel = ResultPanel();
        EngineHost.Frame();
        GameDataSave.SaveSlot scene = GameDataSave.currSceneData;
        Assert.Equal(GameDataSave.SceneState.Complete, scene._sceneState[1].rom[0]);
        Assert.Equal(GameDataSave.SceneState.Explore, scene._sceneState[1].rom[1]);
        // Bit 1 for goal 0, the clear itself, plus bit 4 for goal 2 gives 5. Bit 2, for goal 1,
        // stays clear.
        Assert.Equal(1 | 4, scene._sceneState[1].star[0]);
        Assert.Equal("50", panel._首通关奖励值.text);
        // The every-clear text shows the crystals of block 200, which is 2.
        Assert.Equal("2", panel._通关奖励值.text);
        // Nothing is paid while the panel stays open.
        Assert.Equal(0, GameDataSave.currCap);

        // Leaving the panel pays: caps 5 (goal 0) + 7 + 50 (first clear), crystals 2 (every
        // clear), stamina 10 (first clear) + 4 (goal 2); it is saved, and a second close pays nothing.
        panel.gameObject.SetActive(false);
        panel.gameObject.SetActive(true);
        panel.gameObject.SetActive(false);
        GameDataSave.Rest();
        Assert.Equal(62, GameDataSave.currCap);
        Assert.Equal(2, GameDataSave.currSj);
        Assert.Equal(114, GameDataSave.currPlayerData._VIT);
        Assert.Equal(1, GameDataSave.currPlayerData._achievementes[13]._计数);
        Assert.Empty(TestWorld.Exceptions());
    }

    /// <summary>A tracker with these counts and the given goal in slot 10 (paying 1 crystal).</summary>
    static void Tracker(BalanceTrack.BalanceType type, object value, int rolls, int attacks, int hits)
    {
        // In the tests below, BalanceTrack.single returns this new track. Its counters are set
        // directly rather than by events.
        BalanceTrack track = new GameObject("track").AddComponent<BalanceTrack>();
        track.balanceData = new DataList();
        Block(track.balanceData, 0, "clear", BalanceTrack.BalanceType._无, null, 0, 0, 0);
        Block(track.balanceData, 10, "goal", type, value, 0, 1, 0);
        track._翻滚次数 = rolls;
        track._攻击次数 = attacks;
        track._受击数 = hits;
    }

    [Theory]
    [InlineData(BalanceTrack.BalanceType._无, null, false)]
    [InlineData(BalanceTrack.BalanceType._限时通关, 10f, true)]
    [InlineData(BalanceTrack.BalanceType._限时通关, 0.01f, false)]
    [InlineData(BalanceTrack.BalanceType._血量高于百分通关, 100, true)]
    [InlineData(BalanceTrack.BalanceType._血量高于百分通关, 101, false)]
    [InlineData(BalanceTrack.BalanceType._使用某个角色通关, "EVE", true)]
    [InlineData(BalanceTrack.BalanceType._使用某个角色通关, "CORA", false)]
    [InlineData(BalanceTrack.BalanceType._翻滚次数低于多少, 1, false)]
    [InlineData(BalanceTrack.BalanceType._攻击次数低于多少, 1, true)]
    [InlineData(BalanceTrack.BalanceType._受击数低于多少, 2, true)]
    public void EachGoalTypeGivesItsStarAndRewardOnlyWhenMet(BalanceTrack.BalanceType type, object value, bool met)
    {
        Heroes("EVE");
        GameObject node = TestWorld.SceneNode();
        GameObject player = new GameObject("player");
        player.transform.SetParent(node.transform);
        TestWorld.Ai(player, false, TestWorld.Group(1, TestWorld.Event("UAiSetCurrentToPlayer")));
        // With 1 roll, 0 attacks and 1 hit, "rolls below 1" fails, while "attacks below 1" and
        // "hits below 2" pass.
        Tracker(type, value, 1, 0, 1);
        EngineHost.RunFrames(3);
        J结算 panel = ResultPanel();
        panel.transform.SetParent(node.transform);
        EngineHost.Frame();
        // A met goal adds bit 2 to the clear's bit 1, giving 3; otherwise only 1 is stored.
        Assert.Equal(met ? 3 : 1, GameDataSave.currSceneData._sceneState[1].star[0]);
        panel.gameObject.SetActive(false);
        // The goal block pays its 1 crystal when the panel is disabled, and only if the goal was
        // met.
        Assert.Equal(met ? 1 : 0, GameDataSave.currSj);
        Assert.Empty(TestWorld.Exceptions());
    }

    [Fact]
    public void ARoomClearedBeforePaysOnlyTheEveryClearRewardAndKeepsAFullStarRecord()
    {
        Heroes("EVE");
        // 7 means all three star bits are already earned.
        GameDataSave.currSceneData._sceneState[1].star[0] = 7;
        Tracker(BalanceTrack.BalanceType._无, null, 0, 0, 0);
        // Goal 0 pays its 5 caps only the first time.
        Block(BalanceTrack.single.balanceData, 0, "clear", BalanceTrack.BalanceType._无, null, 5, 0, 0);
        BalanceTrack.single.balanceData[6] = TestWorld.Unit(true);
        Block(BalanceTrack.single.balanceData, 100, "first", BalanceTrack.BalanceType._无, null, 50, 0, 0);
        Block(BalanceTrack.single.balanceData, 200, "every", BalanceTrack.BalanceType._无, null, 9, 0, 3);
        J结算 panel = ResultPanel();
        EngineHost.Frame();
        panel.gameObject.SetActive(false);
        // No caps are paid. The first-clear 50 and goal 0's 5 are held back, and block 200's 9
        // caps are not paid here or in the first-clear test.
        Assert.Equal(0, GameDataSave.currCap);
        // Only the every-clear stamina of 3 is paid. Together with the 114 in the first-clear
        // test, both results imply a starting stamina of 100.
        Assert.Equal(103, GameDataSave.currPlayerData._VIT);
        // The full record of 7 stays, although this clear meets only goal 0.
        Assert.Equal(7, GameDataSave.currSceneData._sceneState[1].star[0]);
        Assert.Equal(0, GameDataSave.currPlayerData._achievementes[13]._计数);
    }
}
