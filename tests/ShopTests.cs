using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static SaveWorld;

/// <summary>The shop (purchases, exchange codes, goods) and treasure boxes (hero screen from SaveWorld in SaveTests.cs).</summary>
public class ShopTests
{
    public ShopTests() { TestWorld.Reset(); }

    /// <summary>A window whose AI closes itself on a failed purchase and buys its pack on success.</summary>
    static UnityAI PackWindow(string name, int crystals)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<RmbBuy>()._所得水晶 = crystals;
        return TestWorld.Ai(go, true,
            TestWorld.OnTrigger(1, ThreadDefine.TriggerSelect._购买__成功, TestWorld.Event("UAiCallFunction", "RmbBuy", "BUY")),
            TestWorld.OnTrigger(2, ThreadDefine.TriggerSelect._购买__失败, TestWorld.Event("UAiDestroyObject", go)));
    }

    static void Buy(string product, UnityAI window)
    {
        TestWorld.Ai(new GameObject("shop"), true, TestWorld.Group(1, TestWorld.Event("UAiBuy", product, window)));
        EngineHost.RunFrames(3);
    }

    [Fact]
    public void PackBoughtThroughTheSdkFailsUnpaidAndGrantsOnlyWhenThePlatformAnswersPaid()
    {
        SdkApi.Single.Init();
        int sj = GameDataSave.currSj;
        UnityAI refused = PackWindow("refused", 60);
        Buy("pack1", refused);
        Assert.True(refused == null);
        Assert.Equal(sj, GameDataSave.currSj);

        UnityAI paid = PackWindow("paid", 60);
        AndroidJavaObject.testOnlyPayNextPurchase = true;
        try { Buy("pack1", paid); }
        finally { AndroidJavaObject.testOnlyPayNextPurchase = false; }
        Assert.True(paid != null);
        Assert.Equal(sj + 60, GameDataSave.currSj);
        Assert.Empty(TestWorld.Exceptions());
    }

    [Fact]
    public void CrystalsExchangeForCapsBySliderOrShowTheShortageHint()
    {
        GameDataSave.currSj = 10;
        int caps = GameDataSave.currCap;
        GameObject go = new GameObject("exchange");
        go.SetActive(false);
        go.AddComponent<RmbBuy>();
        TestWorld.Ai(go, true);
        兑换瓶盖 exchange = go.AddComponent<兑换瓶盖>();
        exchange._水晶 = new GameObject("sj").AddComponent<Text>();
        exchange._瓶盖 = new GameObject("cap").AddComponent<Text>();
        exchange._总瓶盖 = new GameObject("total").AddComponent<Text>();
        exchange._不足提示 = new GameObject("hint").transform;
        exchange._slider = new GameObject("slider").AddComponent<Slider>();
        exchange._比例 = 1.5f;
        go.SetActive(true);
        EngineHost.Frame();
        Assert.Equal("1", exchange._水晶.text);

        exchange._slider.value = 0.25f;
        EngineHost.Frame();
        Assert.Equal("3", exchange._水晶.text);
        Assert.Equal("4", exchange._瓶盖.text);
        Assert.False(exchange._不足提示.gameObject.activeSelf);
        exchange.兑换();
        Assert.Equal(7, GameDataSave.currSj);
        Assert.Equal(caps + 4, GameDataSave.currCap);
        Assert.Equal(1, GameDataSave.currPlayerData._exchange);

        // With no crystals left even the one-crystal minimum is short: the hint shows and nothing is taken.
        GameDataSave.currSj = 0;
        EngineHost.Frame();
        Assert.True(exchange._不足提示.gameObject.activeSelf);
        exchange.兑换();
        Assert.Equal(0, GameDataSave.currSj);
        Assert.Equal(caps + 4, GameDataSave.currCap);
        Assert.Empty(TestWorld.Exceptions());
    }

    [Fact]
    public void RefusedExchangeCodeGrantsNothingAndReceivedGoodsAreAdded()
    {
        GameObject window = EngineHost.CreatePrefab("HCDZ获得道具");
        HCDZ获得道具 goodsWindow = window.AddComponent<HCDZ获得道具>();
        goodsWindow._goodsDefines = new[]
        {
            new HCDZ获得道具.GoodsDefine { _编号 = 1, _类型 = HCDZ获得道具.GoodsType.水晶 },
            new HCDZ获得道具.GoodsDefine { _编号 = 2, _类型 = HCDZ获得道具.GoodsType.瓶盖 },
        };
        GameObject item = Child(window, "item"), value = Child(item, "value");
        goodsWindow._item = item.AddComponent<HCDZ资源>();
        goodsWindow._item._图 = item.AddComponent<Image>();
        goodsWindow._item._描述 = item.AddComponent<Text>();
        goodsWindow._item._值 = value.AddComponent<Text>();
        EngineHost.RegisterResource("ui/HCDZ获得道具", window);
        int sj = GameDataSave.currSj, caps = GameDataSave.currCap;

        UnityAI codeUi = PackWindow("code", 0);
        SdkApi.Single.toExchangeCode("FREE-GOODS", codeUi);
        EngineHost.RunFrames(2);
        Assert.True(codeUi == null);
        Assert.Null(GameObject.Find("HCDZ获得道具(Clone)"));
        Assert.Equal(sj, GameDataSave.currSj);

        // The goods handler adds what the JSON names; succ may come quoted, as UAiBuyUI writes it.
        new GameObject("pay").AddComponent<WaitPay>().获得道具("{\"succ\":\"1\",\"goods\":\"1,60;2,500\"}");
        Assert.Equal(sj + 60, GameDataSave.currSj);
        Assert.Equal(caps + 500, GameDataSave.currCap);
        Transform shown = GameObject.Find("HCDZ获得道具(Clone)").transform;
        Assert.Equal(2, shown.childCount);
        Assert.Equal("60", shown.GetChild(0).GetComponent<HCDZ资源>()._值.text);
        Assert.Equal("500", shown.GetChild(1).GetComponent<HCDZ资源>()._值.text);
        Assert.Empty(TestWorld.Exceptions());
    }
    /// <summary>The hero gift grants the three heroes at level 9, kept through a save and a reload.</summary>
    [Fact]
    public void HeroGiftGrantsTheThreeHeroesAtLevelNine()
    {
        HeroData();
        new GameObject("gift").AddComponent<UnlockHeroGifts>().UnlockAllHero();
        Restart();
        foreach (int sid in new[] { EVE, YUMIKO, CORA })
            Assert.Equal(9, GameDataSave.currPlayerData.GetHeroAttributeForSid(sid).level);
    }

    static Sprite Pic()
    {
        return Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
    }

    /// <summary>
    /// A monster's box drop goes by chance, the dropped box adds to the count, and each
    /// opening on the hero screen grants the previewed gift of the owned hero and takes one box.
    /// </summary>
    [Fact]
    public void BoxDropsByChanceAndOpeningGrantsThePreviewedGiftOfAnOwnedHero()
    {
        int eve = Animator.StringToHash("EVE"), cora = Animator.StringToHash("CORA"), yumiko = Animator.StringToHash("YUMIKO");
        Sprite lv = Pic(), colour = Pic(), c100 = Pic(), c200 = Pic(), c500 = Pic(), bottle = Pic();
        EngineHost.RegisterResource("tbox/red", colour);
        TestWorld.Prefab("data/HeroGeniusData", p => p.AddComponent<HeroGeniusData>());
        GameObject hero = EngineHost.CreatePrefab("hero");
        TestWorld.Ai(hero, false);
        TestWorld.Prefab("data/PlayerHeroData", p =>
        {
            PlayerHeroData data = p.AddComponent<PlayerHeroData>();
            data.cap100 = c100; data.cap200 = c200; data.cap500 = c500; data.appendBottle = bottle;
            data._heroDefines = System.Array.ConvertAll(new[] { "EVE", "CORA", "YUMIKO" }, name => new PlayerHeroData.HeroDefine
            {
                name = name, sid = Animator.StringToHash(name), prefab = hero, tboxLvSprite = lv, dontRandomUnlock = name == "CORA",
                levels = new[] { new GameDataSave.HeroLevel(), new GameDataSave.HeroLevel() },
                equips = new[] { new GameDataSave.HeroEquip { sid = 11, unlock = true } },
                color = new[] { new GameDataSave.HeroColor { sid = 21, unlock = true },
                                new GameDataSave.HeroColor { sid = 22, tboxSprite = new GameDataSave.SpriteFile { path = "tbox/red" } } },
            });
        });

        // The drop: always at threshold 100 of 100, (nearly) never at 0; the box adds 4 to the count.
        GameObject box = EngineHost.CreatePrefab("box");
        TestWorld.Ai(box, false, TestWorld.Group(1, TestWorld.Event("UAiRandomAddTBox", 4)));
        TestWorld.Prefab("data/RandomDrop", p => p.AddComponent<RandomDrop>()._tboxItem = new[] { box });
        GameObject node = TestWorld.SceneNode();
        foreach (int threshold in new[] { 100, 0 })
        {
            GameObject monster = new GameObject("monster");
            monster.transform.SetParent(node.transform);
            TestWorld.Ai(monster, false, TestWorld.Group(1, TestWorld.Event("UAiRandomTreasureBox", 100, threshold)));
        }
        EngineHost.RunFrames(2);
        Transform effect = node.GetComponent<MapNodeSceneCtrl>().effectNode;
        Assert.Equal(1, effect.childCount);
        Assert.Equal(9, effect.GetChild(0).gameObject.layer);
        Assert.Equal(4, GameDataSave.currPlayerData._gift);
        Assert.Equal(4, GameRuntime.Instance.sceneSettlement.gift);

        // The hero screen, with EVE and CORA owned (unlocking saves the box count too; the screen starts with Rest).
        HeroSelect hub = Hub(eve, cora);
        GameObject colourPanel = new GameObject("colours");
        colourPanel.SetActive(false);
        HeroInfoColor colours = colourPanel.AddComponent<HeroInfoColor>();
        colours._heroInfoColorItem = new[] { Child(colourPanel, "colour").AddComponent<HeroInfoColorItem>() };

        GameObject tbGo = new GameObject("TreasureBox");
        tbGo.SetActive(false);
        TreasureBox tb = tbGo.AddComponent<TreasureBox>();
        tb._heroSelect = hub;
        tb._heroInfoColor = colours;
        tb._treasureBoxEffect = new GameObject("preview").AddComponent<SpriteRenderer>();
        tbGo.SetActive(true);
        EngineHost.Frame();
        Assert.True(tbGo.activeSelf);

        GameDataSave.HeroAttribute eveAttr = GameDataSave.currPlayerData.GetHeroAttributeForSid(eve);
        GameDataSave.HeroAttribute coraAttr = GameDataSave.currPlayerData.GetHeroAttributeForSid(cora);
        Random.InitState(7);
        while (tb.GetGiftCount() > 0)
        {
            int gifts = tb.GetGiftCount(), caps = GameDataSave.currCap, level = eveAttr.level, bottles = eveAttr.appendBottle;
            bool hadColour = eveAttr.GetColor(22) != null;
            tb.CalculateGiftResult();
            Sprite shown = tb._treasureBoxEffect.sprite;
            tb.ApplyGiftResult();
            Assert.Equal(gifts - 1, tb.GetGiftCount());
            Assert.Equal(caps + (shown == c100 ? 100 : shown == c200 ? 200 : shown == c500 ? 500 : 0), GameDataSave.currCap);
            Assert.Equal(level + (shown == lv ? 1 : 0), eveAttr.level);
            Assert.Equal(bottles + (shown == bottle ? 1 : 0), eveAttr.appendBottle);
            Assert.True(shown != colour || (!hadColour && eveAttr.GetColor(22).unlock));
            Assert.Contains(shown, new[] { lv, colour, c100, c200, c500, bottle });
        }
        Assert.Equal(0, coraAttr.level + coraAttr.appendBottle);
        Assert.Null(GameDataSave.currPlayerData.GetHeroAttributeForSid(yumiko));
        Assert.Empty(TestWorld.Exceptions());
    }
}
