/*
 * Exercises the map flow: the level map built from FightMap, FightLevel and LevelMenuItem nodes,
 * the random grid map, thumbnail battles, memory card entry and the defeat menu's retry paths.
 * Flow2Kit supplies the shared builders: hero data and save, child components, and Recorder
 * scripts whose Mark events write numbers into user data slots that Seen reads back. Each test
 * registers prefabs by path through TestWorld and builds scene objects inactive. It wires their
 * fields and then activates them, so their startup sees a full setup. EngineHost then advances
 * frames or seconds before the test asserts on task states, cameras, runtime player values and
 * logged exceptions.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Code = InputControlService.InputCode;
using static Flow2Kit;

/// <summary>Builders shared by MapTests, FightFlowTests and RewardTests (heroes, children, recording event scripts).</summary>
internal static class Flow2Kit
{
    /// <summary>
    /// EVE, YUMIKO and CORA defined in data/PlayerHeroData (prefabs role/NAME, base HP 100, 3 bottles);
    /// the named ones owned, the first of them chosen, all saved; data/GameGlobal has an event script.
    /// </summary>
    public static void Heroes(params string[] owned)
    {
        var defines = new List<PlayerHeroData.HeroDefine>();
        foreach (string name in new[] { "EVE", "YUMIKO", "CORA" })
        {
            // Each hero prefab's script gets __hp 100, the base HP the tests later expect on
            // GameRuntime's player.
            TestWorld.Prefab("role/" + name, p => TestWorld.Ai(p, false).__hp = 100);
            // sid is the Animator.StringToHash of the name, the same hash used below to unlock and
            // choose heroes; levels, equips and colors are empty arrays rather than null.
            defines.Add(new PlayerHeroData.HeroDefine { name = name, _名称 = name.ToLower(), sid = Animator.StringToHash(name), prefabFile = "role/" + name,
                hpBottle = 3, levels = new GameDataSave.HeroLevel[0], equips = new GameDataSave.HeroEquip[0], color = new GameDataSave.HeroColor[0] });
        }
        TestWorld.Prefab("data/PlayerHeroData", p => p.AddComponent<PlayerHeroData>()._heroDefines = defines.ToArray());
        // owned needs at least one name, since owned[0] is read next; an empty list throws
        // IndexOutOfRangeException there.
        foreach (string name in owned) GameDataSave.currPlayerData.UlockHero(Animator.StringToHash(name));
        GameDataSave.currPlayerData._heroSid = Animator.StringToHash(owned[0]);
        // Saved so code that reloads the player data finds the unlocked heroes and the chosen sid.
        GameDataSave.SaveAll();
        TestWorld.Prefab("data/GameGlobal", p => TestWorld.Ai(p, true));
    }

    public static T Child<T>(GameObject parent, string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        // Every GameObject already has a Transform and cannot take a second one, so for T =
        // Transform the existing one is returned.
        return typeof(T) == typeof(Transform) ? go.GetComponent<T>() : go.AddComponent<T>();
    }

    /// <summary>A UI event script whose user data slots 0..3 (starting at 0) the Mark events write.</summary>
    public static UnityAI Recorder(GameObject go, params AiThreadSrcData.EventGroup[] groups)
    {
        return Recorder<UnityAI>(go, groups);
    }

    public static T Recorder<T>(GameObject go, params AiThreadSrcData.EventGroup[] groups) where T : UnityAI
    {
        // The object stays inactive while the script is built and its slots are zeroed, then
        // returns to its own active state, so the slots are 0 before the script can start.
        bool active = go.activeSelf;
        go.SetActive(false);
        T ai = TestWorld.Ai<T>(go, true, groups);
        // Slots 0 to 3 start at 0 so Seen can tell a mark from no mark: Mark(2) turns slot 0 from
        // 0 to 2.
        for (int i = 0; i != 4; ++i) ai._unityAiLinkData._userData[i] = 0;
        go.SetActive(active);
        return ai;
    }

    /// <summary>Writes value into the script's user data slot.</summary>
    public static UnityAIEventData Mark(int value, int slot = 0)
    {
        // Assigns the value with the _赋值 operation; in the event's arguments the slot comes before
        // the value.
        return TestWorld.Event("UAiUserData", slot, value, (int)DataList.VAROP._赋值);
    }

    /// <summary>A group that marks value when the trigger comes.</summary>
    public static AiThreadSrcData.EventGroup On(ThreadDefine.TriggerSelect select, int value, int slot = 0)
    {
        // The group id is the trigger's own enum value, so two On groups for the same trigger on
        // one script share an id.
        return TestWorld.OnTrigger((int)select, select, Mark(value, slot));
    }

    public static int Seen(UnityAI ai, int slot = 0)
    {
        return ai.userData[slot];
    }
}

/// <summary>Plays the player's click: fires the trigger on its object's script in the next frame's Update, once.</summary>
public class Click : MonoBehaviour
{
    public ThreadDefine.TriggerSelect select;

    void Update()
    {
        // Sent as an Input-source trigger; the object must carry a UnityAI by its first Update or
        // GetComponent gives null.
        GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Input, select);
        // Disabled after the first call, so the click fires exactly once.
        enabled = false;
    }
}

/// <summary>The level map (FightMap, FightLevel nodes), the grid map, thumbnail battles and the memory card.</summary>
public class MapTests
{
    /// <summary>
    /// Runs before each test, since xUnit makes a new instance for each.
    /// </summary>
    public MapTests() { TestWorld.Reset(); }

    /// <summary>A node scene prefab: MapNodeSceneCtrl with its camera and a fighter whose AI runs the given events.</summary>
    static GameObject NodePrefab(string path, params AiThreadSrcData.EventGroup[] fighterGroups)
    {
        return TestWorld.Prefab(path, p =>
        {
            MapNodeSceneCtrl ctrl = p.AddComponent<MapNodeSceneCtrl>();
            GameObject cam = new GameObject("camera");
            cam.transform.SetParent(p.transform);
            // The camera is a child of the prefab, so each spawned node scene brings its own
            // camera and listener.
            ctrl._nodeCamera = cam.AddComponent<Camera>();
            cam.AddComponent<AudioListener>();
            GameObject fighter = new GameObject("fighter");
            fighter.transform.SetParent(p.transform);
            // The fighter's groups come from the caller, so each test decides how and when its
            // node is won.
            TestWorld.Ai(fighter, false, fighterGroups);
        });
    }

    /// <summary>A map node: LevelMenuItem + FightLevelItem of level scene 1 with its view and anchors.</summary>
    static FightLevelItem Node(GameObject level, int levelScene, int nodeScene, float x)
    {
        GameObject go = new GameObject("node" + nodeScene);
        // Inactive until wired, so LevelMenuItem and FightLevelItem start with view, spot and
        // camera position set.
        go.SetActive(false);
        go.transform.SetParent(level.transform);
        // Map places nodes at x = 0 and x = 10, each with its camera entry point 5 units back at z
        // = -5.
        go.transform.position = new Vector3(x, 0, 0);
        LevelMenuItem item = go.AddComponent<LevelMenuItem>();
        item._view = Child<SpriteRenderer>(go, "view");
        item._spot = Child<SpriteRenderer>(go, "spot");
        // One transform serves as both spot and focus position.
        item._spotPos = item._spot.transform;
        item._focusPos = item._spot.transform;
        item._enterFightCameraPos = Child<Transform>(go, "cameraPos");
        item._enterFightCameraPos.position = new Vector3(x, 0, -5);
        FightLevelItem fli = go.AddComponent<FightLevelItem>();
        fli._levelScene = levelScene;
        fli._nodeScene = nodeScene;
        // Starts with no links; Map sets the real ones once both nodes exist.
        fli._newOpenSceneLink = new FightLevelItem[0];
        TestWorld.Ai(go, true);
        go.SetActive(true);
        return fli;
    }

    /// <summary>data/MapLeveManage: every level and node group picks the node scene at path.</summary>
    static void MapManage(string path)
    {
        TestWorld.Prefab("data/MapLeveManage", p =>
        {
            var group = new MapLeveManage.RandomGroup
            {
                _winProcess = new MapLeveManage.OverProcess(),
                _items = new[] { new MapLeveManage.RandomGroup.Item { _relateRoleSid = -1, _sceneNodeRes = new[] { new MapLeveManage.RandomGroup.SceneNodeRes { _resFile = path } } } },
                _bgFile = "",
            };
            // The same node group fills both node slots and the same scene group fills both scene
            // slots, so indexes 0 and 1 resolve to the same scene path.
            var scene = new MapLeveManage.SceneGroup { _scneNodeGroup = new[] { group, group } };
            p.AddComponent<MapLeveManage>()._sceneGroup = new[] { scene, scene };
        });
    }

    /// <summary>
    /// The map screen: FightMap with its level menu; each level (one per scene index, linked left to right)
    /// is a menu entry with its FightLevel of two nodes, the root opening the second, which links back to it.
    /// </summary>
    static FightMap Map(params int[] scenes)
    {
        GameObject map = new GameObject("map");
        // Built inactive and activated only after every level is in place; the frame after
        // activation lets FightMap pick its level.
        map.SetActive(false);
        FightMap fightMap = map.AddComponent<FightMap>();
        fightMap._camera = Child<Camera>(map, "mapCamera");
        fightMap._selectMenu = Child<SelectMenu>(map, "levels");
        TestWorld.Ai(map, true);
        SelectMenuItem last = null;
        foreach (int scene in scenes)
        {
            GameObject level = new GameObject("level" + scene);
            level.SetActive(false);
            level.transform.SetParent(fightMap._selectMenu.transform);
            FightLevelItem first = Node(level, scene, 0, 0), second = Node(level, scene, 1, 10);
            // The links point both ways, so winning either node opens the other.
            first._newOpenSceneLink = new[] { second };
            second._newOpenSceneLink = new[] { first };
            // Only the root has a right neighbour; the tests expect Right to stay on the root
            // while the second node is Unknown and move once it is open.
            first.GetComponent<LevelMenuItem>()._selectRight = second.GetComponent<LevelMenuItem>();
            LevelMenu menu = level.AddComponent<LevelMenu>();
            menu._root = first.GetComponent<LevelMenuItem>();
            menu._focus = Child<Transform>(level, "focus");
            FightLevel fightLevel = level.AddComponent<FightLevel>();
            fightLevel._sceneLeve = scene;
            level.AddComponent<MapLeveInfo>()._fightLevel = fightLevel;
            SelectMenuItem item = level.AddComponent<SelectMenuItem>();
            // The first level becomes the menu root and each later one hangs off the previous
            // one's _right, so the chain follows the order of scenes.
            if (last == null) fightMap._selectMenu._root = item; else last._right = item;
            last = item;
            TestWorld.Ai(level, true);
            level.SetActive(true);
        }
        map.SetActive(true);
        EngineHost.Frame();
        return fightMap;
    }

    static FightLevelItem[] Nodes(FightLevel level)
    {
        // Node made node0 and then node1 as the level's first children, so index 0 is the root and
        // 1 its link; the focus child comes after them.
        return new[] { level.transform.GetChild(0).GetComponent<FightLevelItem>(), level.transform.GetChild(1).GetComponent<FightLevelItem>() };
    }

    [Fact]
    public void MapSelectsTheFurthestOpenLevelAndEntersIt()
    {
        Heroes("EVE");
        MapManage("node/a");
        NodePrefab("node/a", TestWorld.Group(1, TestWorld.Event("UAiSceneTaskComplete", 4), TestWorld.Event("UAiSceneNodeTaskComplete")));
        // Marks scene index 2 as explored, so Map(1, 2, 3) is expected to select level2 as the
        // furthest open level.
        GameDataSave.currSceneData._sceneState[2].state = GameDataSave.SceneState.Explore;
        GameDataSave.SaveAll();
        FightMap map = Map(1, 2, 3);
        // Opening the map also loaded the chosen hero: HP 100 and 3 bottles, as Heroes defined for
        // EVE.
        Assert.Equal("level2", map._selectMenu.current.name); Assert.Equal(100, GameRuntime.Instance.player.heroHp);
        Assert.Equal(3, GameRuntime.Instance.player.hpBottleOrg);

        // A nonzero kill count lets the test see that entering with A clears it.
        GameRuntime.Instance.sceneSettlement.kill = 5;
        map.Input(Code.A);
        Assert.Equal(0, GameRuntime.Instance.sceneSettlement.kill);
        // 1 is level2's 0-based place in the 1, 2, 3 chain.
        Assert.Equal(1, FightMap.s_defautl_select);
        Assert.Empty(TestWorld.Exceptions());
    }

    [Fact]
    public void NodeWonOpensItsLinkAndSavesThenArrowsReachIt()
    {
        Heroes("EVE");
        MapManage("node/a");
        NodePrefab("node/a", TestWorld.Group(1, TestWorld.Event("UAiSceneTaskComplete", 4), TestWorld.Event("UAiSceneNodeTaskComplete")));
        FightMap map = Map(1);
        FightLevel fightLevel = map._selectMenu.transform.GetChild(0).GetComponent<FightLevel>();
        FightLevelItem first = Nodes(fightLevel)[0], second = Nodes(fightLevel)[1];
        LevelMenu menu = fightLevel.GetComponent<LevelMenu>();
        Camera mapCamera = map._camera;

        Assert.Equal(GameEnum.NodeTaskState.Explore, first._taskState);
        Assert.Equal(GameEnum.NodeTaskState.Unknown, second._taskState);
        fightLevel.PreLoadAllScene();
        // Polls up to 20 frames for the preload to finish, then fails if it has not.
        for (int i = 0; i != 20 && !fightLevel.PreLoadAllSceneComplete(); ++i) EngineHost.Frame(); Assert.True(fightLevel.PreLoadAllSceneComplete());
        Assert.NotNull(first.GetComponent<LevelMenuItem>()._view.sprite);

        // Right does nothing yet, because the second node is still Unknown.
        fightLevel.Input(Code.Right);
        Assert.Same(first.GetComponent<LevelMenuItem>(), menu.current);

        // Enters the root; 1.2 s in, its fighter has already completed the node.
        fightLevel.Input(Code.A);
        EngineHost.RunSeconds(1.2f);
        Assert.Equal(GameEnum.NodeTaskState.Complete, first._taskState);
        // Another 1.5 s lets the exit finish: link opened, input back on, map camera on and the
        // spawned scene a(Clone) gone.
        EngineHost.RunSeconds(1.5f);

        Assert.Equal(GameEnum.NodeTaskState.Explore, second._taskState); Assert.False(InputAi.disable);
        Assert.True(mapCamera.enabled);
        Assert.Null(GameObject.Find("a(Clone)"));
        // Rest reloads the saved data, so _sceneLeve 4 shows the argument of UAiSceneTaskComplete
        // reached the save.
        GameDataSave.Rest();
        Assert.Equal(4, GameDataSave.currSceneData._sceneLeve);

        // After 0.2 s more, Right now reaches the opened node.
        EngineHost.RunSeconds(0.2f);
        fightLevel.Input(Code.Right);
        Assert.Same(second.GetComponent<LevelMenuItem>(), menu.current);
        Assert.Empty(TestWorld.Exceptions());
    }

    [Fact]
    public void GridMapWinOpensNeighbourCells()
    {
        // A fixed seed gives the same grid layout, and so the same opened cells, on every run.
        Random.InitState(3);
        MapManage("node/g");
        NodePrefab("node/g", TestWorld.OnTrigger(1, ThreadDefine.TriggerSelect._全局__怪物死亡, TestWorld.Event("UAiSceneNodeTaskComplete")));
        TestWorld.Prefab("ui/FightUI", p => TestWorld.Ai<FightUi>(p, true));
        GameObject cell = TestWorld.Prefab("ui/cell", p =>
        {
            MapNodeViewCtrl view = p.AddComponent<MapNodeViewCtrl>();
            p.AddComponent<BoxCollider>();
            view._camerEnterPos = Child<Transform>(p, "enter");
            view._cameraSelectPos = Child<Transform>(p, "select");
            view._focusPos = view._cameraSelectPos;
            view._viewPlane = Child<SpriteRenderer>(p, "plane");
        });
        GameObject go = new GameObject("grid");
        go.SetActive(false);
        FightScene grid = go.AddComponent<FightScene>();
        grid._mapNodeViewRes = cell;
        grid._sceneNodeParent = Child<Transform>(go, "nodes");
        grid._sceneViewParent = Child<Transform>(go, "views");
        grid._inputAi = TestWorld.Ai<InputAi>(new GameObject("input"), true);
        grid._capText = Child<UnityEngine.UI.Text>(go, "cap");
        grid._camera = Child<Camera>(go, "camera");
        grid._bg = Child<SpriteRenderer>(go, "bg");
        grid._focus = Child<Transform>(go, "focus");
        // The grid's script marks slot 0 with 1 when the exit trigger of a map node comes.
        UnityAI gridAi = Recorder(go, TestWorld.OnTrigger(1, ThreadDefine.TriggerSelect._地图节点事件__退出战斗, Mark(1)));
        go.SetActive(true);
        // Three frames to build the grid and set the current node mesh.
        EngineHost.RunFrames(3);

        RandomMapMesh.NodeMesh center = FightScene.currentNodeMesh;
        // Start enters the centre node; after 1.2 s its scene runs, so nodeStop is false.
        grid.Input(Code.Start);
        EngineHost.RunSeconds(1.2f);
        Assert.False(center._mapNodeSceneCtrl.nodeStop);
        // Left before the win, the node keeps its paused scene; A goes back in, and the win then leaves on its own.
        grid.Input(Code.Start);
        EngineHost.RunSeconds(1.5f);
        Assert.True(center._mapNodeSceneCtrl.nodeStop);
        grid.Input(Code.A);
        EngineHost.RunSeconds(1.2f);
        Assert.False(center._mapNodeSceneCtrl.nodeStop);
        // The kill trigger is fired straight on the node's fighter, whose group completes the
        // node.
        center._mapNodeSceneCtrl.transform.Find("fighter").GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._全局__怪物死亡);
        EngineHost.RunSeconds(1.5f);

        Assert.Equal(GameEnum.NodeTaskState.Complete, center._taskState);
        // == null uses Unity's overloaded comparison, which is true for a destroyed object;
        // Assert.Null would not see that.
        Assert.True(center._mapNodeSceneCtrl == null);
        Assert.Equal(1, (int)gridAi.userData[0]);
        // At least the centre view plus one opened neighbour.
        Assert.True(grid._sceneViewParent.childCount >= 2);
        // Tries each direction in turn, 0.3 s apart, until one leaves the centre; the seed decides
        // which one does.
        foreach (Code code in new[] { Code.Right, Code.Left, Code.Up, Code.Down })
        {
            grid.Input(code);
            EngineHost.RunSeconds(0.3f);
            if (FightScene.currentNodeMesh != center) break;
        }
        Assert.NotSame(center, FightScene.currentNodeMesh);
        // The cell reached is open to select but still Unknown.
        Assert.Equal(GameEnum.NodeTaskState.Unknown, FightScene.currentNodeMesh._taskState);
        Assert.Empty(TestWorld.Exceptions());
    }

    [Fact]
    public void ThumbnailBattleFiresItsStateEventsAndEnds()
    {
        // The node scene's fighter reports Victory as soon as it starts.
        GameObject node = NodePrefab("node/v", TestWorld.Group(1, TestWorld.Event("UAiCurrFightState", (int)MapNodeSceneCtrl.TaskState.Victory)));
        GameObject point = TestWorld.Prefab("ui/point", p =>
        {
            p.AddComponent<ViewFightPoint>();
            // Each spawned point's script marks 2 when _事件顺序__2 comes.
            Recorder(p, TestWorld.OnTrigger(1, ThreadDefine.TriggerSelect._事件顺序__2, Mark(2)));
        });
        GameObject go = new GameObject("battles");
        go.SetActive(false);
        ViewFightSystem system = go.AddComponent<ViewFightSystem>();
        system._camera = Child<Camera>(go, "camera");
        system._viewPointRes = point;
        system._dirPath = "views";
        GameObject itemGo = new GameObject("battle1");
        itemGo.transform.SetParent(go.transform);
        ViewFightItem item = itemGo.AddComponent<ViewFightItem>();
        item._cameraEnterPos = Child<Transform>(itemGo, "enter");
        item._cameraEnterPos.position = new Vector3(5, 0, -3);
        item._nodeSceneRes = node.GetComponent<MapNodeSceneCtrl>();
        // On 战斗胜利 the item's script sets its state to 2 through ViewFightItem.SetState.
        Recorder(itemGo, TestWorld.OnTrigger(1, ThreadDefine.TriggerSelect._缩略图战斗系统__战斗胜利, TestWorld.Event("UAiCallFunction", "ViewFightItem", "SetState", 0, 2)));
        system._root = item;
        // Runs StartFight, then EndFight, then Mark(1), in that order; group 2 runs
        // UAiCurrFightExit when the battle-end trigger comes.
        UnityAI systemAi = Recorder(go,
            TestWorld.Group(1, TestWorld.Event("UAiCalCoroutineFunction", "ViewFightSystem", "StartFight", 0, 0, true),
                TestWorld.Event("UAiCalCoroutineFunction", "ViewFightSystem", "EndFight", 0, 0, true), Mark(1)),
            TestWorld.OnTrigger(2, ThreadDefine.TriggerSelect._缩略图战斗系统__战斗结束, TestWorld.Event("UAiCurrFightExit")));
        go.SetActive(true);
        // 3 s covers the start, the victory, the end and the exit.
        EngineHost.RunSeconds(3f);

        Assert.Equal(2, item.GetState());
        // The spawned point's script got _事件顺序__2.
        Assert.Equal(2, (int)item._viewFightPoint.GetComponent<UnityAI>().userData[0]);
        Assert.Equal(1, (int)systemAi.userData[0]);
        Assert.True(item._nodeSceneCtrl == null);
        Assert.True(system._camera.enabled);
        // After the exit, the system camera is back on at the origin and input is unlocked.
        Assert.Equal(Vector3.zero, system._camera.transform.position);
        Assert.False(system.disableInput);
        Assert.Empty(TestWorld.Exceptions());
    }

    [Fact]
    public void MemoryCardEntryFliesInAndSpawnsItsScene()
    {
        GameObject node = NodePrefab("node/m");
        GameObject card = TestWorld.Prefab("ui/card", p => p.AddComponent<Mcard>()._view = Child<SpriteRenderer>(p, "view"));
        GameObject go = new GameObject("cards");
        go.SetActive(false);
        SelectMenu menu = go.AddComponent<SelectMenu>();
        GameObject itemGo = new GameObject("card1");
        itemGo.transform.SetParent(go.transform);
        menu._root = itemGo.AddComponent<SelectMenuItem>();
        MemoryCardData data = itemGo.AddComponent<MemoryCardData>();
        data._cardRes = card;
        data._nodeSceneRes = node.GetComponent<MapNodeSceneCtrl>();
        data._camera = Child<Camera>(go, "camera");
        data._cameraEnterPos = Child<Transform>(itemGo, "enter");
        data._cameraEnterPos.position = new Vector3(2, 1, -4);
        // Enter runs as a coroutine; slot 0 at 1 shows Mark(1) ran after it within 1.3 s.
        UnityAI ai = Recorder(itemGo, TestWorld.Group(1, TestWorld.Event("UAiCalCoroutineFunction", "MemoryCardData", "Enter", 0, 0, true), Mark(1)));
        go.SetActive(true);
        EngineHost.RunSeconds(1.3f);

        Assert.Equal(1, (int)ai.userData[0]);
        // The menu stays locked after Enter.
        Assert.True(menu.disableInput);
        Assert.Equal(data._cameraEnterPos.position, data._camera.transform.position);
        // The menu camera has flown to the entry point and been switched off, while the spawned
        // scene's own camera is on.
        Assert.False(data._camera.enabled);
        GameObject scene = GameObject.Find("m(Clone)");
        Assert.True(scene.GetComponent<MapNodeSceneCtrl>()._nodeCamera.enabled);
        Assert.Equal(11, scene.layer);
        Assert.NotNull(data.GetCard().GetComponent<Mcard>());
        Assert.Empty(TestWorld.Exceptions());
    }

    /// <summary>Level 1 of a map whose node scenes (node/r) are won only when their fighter hears of a kill; previews loaded.</summary>
    static FightLevel RetryLevel(out FightMap map)
    {
        Heroes("EVE");
        MapManage("node/r");
        NodePrefab("node/r", TestWorld.OnTrigger(1, ThreadDefine.TriggerSelect._全局__怪物死亡, TestWorld.Event("UAiSceneNodeTaskComplete")));
        map = Map(1);
        FightLevel level = map._selectMenu.transform.GetChild(0).GetComponent<FightLevel>();
        // Previews get a fixed 10 frames to load, rather than the polling used in the node test.
        level.PreLoadAllScene();
        EngineHost.RunFrames(10);
        return level;
    }

    /// <summary>The defeat menu: a click runs one of FightDefeatManu's coroutines through its script, then marks 1.</summary>
    static UnityAI DefeatMenu(string coroutine)
    {
        GameObject go = new GameObject("defeatMenu");
        go.AddComponent<FightDefeatManu>();
        // Slot 0 gets 1 after the chosen coroutine runs on the click; slot 1 gets 1 when the
        // script sees _地图节点事件__初始化.
        UnityAI ai = Recorder(go, TestWorld.OnTrigger(1, ThreadDefine.TriggerSelect._选择菜单__点击,
                TestWorld.Event("UAiCalCoroutineFunction", "FightDefeatManu", coroutine, 0, 0, true), Mark(1)),
            On(ThreadDefine.TriggerSelect._地图节点事件__初始化, 1, 1));
        // Click fires in the next Update, so the menu acts one frame after it is built.
        go.AddComponent<Click>().select = ThreadDefine.TriggerSelect._选择菜单__点击;
        return ai;
    }

    [Fact]
    public void RetryReloadsTheRoomWithItsStartingHpAndBottles()
    {
        FightLevel level = RetryLevel(out FightMap map);
        FightLevelItem first = Nodes(level)[0];
        level.Input(Code.A);
        EngineHost.RunSeconds(1.2f);
        // Kept so the test can check later that retry destroyed this scene instance and spawned a
        // new one.
        MapNodeSceneCtrl lost = first._nodeSceneCtrl;
        Assert.NotNull(lost);
        // A losing state: low HP, no bottles and kills counted; retry is expected to restore 100,
        // 3 and 0.
        GameRuntime.Instance.player.heroHp = 10;
        GameRuntime.Instance.player.hpBottle = 0;
        GameRuntime.Instance.sceneSettlement.kill = 4;

        UnityAI menu = DefeatMenu("TryAgain");
        EngineHost.RunFrames(4);
        Assert.Equal(1, Seen(menu));
        Assert.True(lost == null);
        Assert.True(first._nodeSceneCtrl != null);
        Assert.Equal(GameEnum.NodeTaskState.Explore, first._taskState);
        Assert.Equal(100, GameRuntime.Instance.player.heroHp);
        Assert.Equal(3, GameRuntime.Instance.player.hpBottle);
        Assert.Equal(0, GameRuntime.Instance.sceneSettlement.kill);
        // The map camera stays off, since the player is back inside the node scene.
        Assert.False(map._camera.enabled);
        Assert.Empty(TestWorld.Exceptions());
    }

    [Fact]
    public void LosingALaterNodeClosesEveryNodeButTheRoot()
    {
        FightLevel level = RetryLevel(out FightMap map);
        FightLevelItem first = Nodes(level)[0], second = Nodes(level)[1];
        // States set by hand, as if the root were won and the second node open; preloading again
        // lets the second node be entered.
        first._taskState = GameEnum.NodeTaskState.Complete;
        second._taskState = GameEnum.NodeTaskState.Explore;
        level.PreLoadAllScene();
        EngineHost.RunFrames(10);
        level.Input(Code.Right);
        level.Input(Code.A);
        EngineHost.RunSeconds(1.2f);
        Assert.NotNull(second._nodeSceneCtrl);

        // TryAgain2 differs from TryAgain: it sends the player back to the map instead of
        // reloading the room.
        UnityAI menu = DefeatMenu("TryAgain2");
        // 2.5 s lets it reset the nodes and return to the map.
        EngineHost.RunSeconds(2.5f);
        Assert.Equal(1, Seen(menu));
        // Slot 1 shows the reset sent _地图节点事件__初始化 to the menu's script.
        Assert.Equal(1, Seen(menu, 1));
        Assert.Equal(GameEnum.NodeTaskState.Explore, first._taskState);
        // The second node is closed again and the root reopened for exploring.
        Assert.Equal(GameEnum.NodeTaskState.Unknown, second._taskState);
        Assert.True(second._nodeSceneCtrl == null);
        Assert.True(map._camera.enabled);
        Assert.Same(first.GetComponent<LevelMenuItem>(), level.GetComponent<LevelMenu>().current);
        Assert.Equal(100, GameRuntime.Instance.player.heroHp);

        EngineHost.RunSeconds(0.2f);
        // Right stays on the root, because the second node is Unknown again.
        level.Input(Code.Right);
        Assert.Same(first.GetComponent<LevelMenuItem>(), level.GetComponent<LevelMenu>().current);
        Assert.Empty(TestWorld.Exceptions());
    }
}
