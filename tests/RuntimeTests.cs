using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static TestWorld;
using IP = UnityAiIndicator.IPtype;
using TS = ThreadDefine.TriggerSelect;
using State = AiThreadRealTime.ThreadState;

/// <summary>The event-script runtime and the rules of its walk.</summary>
public class RuntimeTests
{
    public RuntimeTests() { Reset(); }

    /// <summary>An indicator-style event: then-branch in slots -1/-2, else-branch in -4/-5.</summary>
    static UnityAIEventData Ip(string cls, IP then, int thenGroup, IP els, int elseGroup, params object[] p)
    {
        UnityAIEventData e = Event(cls, p);
        e._dataList[-1] = Unit((int)then);
        e._dataList[-2] = Unit(thenGroup);
        e._dataList[-4] = Unit((int)els);
        e._dataList[-5] = Unit(elseGroup);
        return e;
    }
    static UnityAIEventData Go(IP type, int group) { return Ip("UnityAiIndicator", type, group, IP.None, 0); }
    static UnityAIEventData Add(int slot, int v) { return Event("UAiUserData", slot, v, (int)DataList.VAROP._累加); }
    static UnityAIEventData Ctrl(int thread, State s) { return Event("AiThreadCtrl", thread, (int)s); }
    static UnityAIEventData Sleep(float s) { return Event("UAiSleep", s, false); }
    static AiThreadSrcData Thread(int id, bool run, params AiThreadSrcData.EventGroup[] groups)
    {
        return new AiThreadSrcData { _threadId = id, _defaultRun = run, _eventGroups = groups };
    }

    /// <summary>A fighter under a scene node, user data slots 0..3 = 0, main thread plus sub threads.</summary>
    static UnityAI Fighter(AiThreadSrcData[] subs, params AiThreadSrcData.EventGroup[] groups)
    {
        GameObject go = new GameObject("ai");
        go.transform.SetParent(SceneNode().transform);
        go.SetActive(false);
        UnityAI ai = Ai(go, false, groups);
        ai._unityAiLinkData._userData = Params(0, 0, 0, 0);
        ai._unityAiLinkData._subTh = subs;
        go.SetActive(true);
        return ai;
    }
    static UnityAI Fighter(params AiThreadSrcData.EventGroup[] groups) { return Fighter(new AiThreadSrcData[0], groups); }
    static int U(UnityAI ai, int slot) { return (int)ai.userData[slot]; }

    /// <summary>An animator state's AnimAiIfUserData sends the script to its then or its else group on entry.</summary>
    [Theory]
    [InlineData(1, 20)]
    [InlineData(0, 30)]
    public void AnimatorStateIfJumpsToTheThenOrTheElseGroup(int slot0, int expected)
    {
        int check = Animator.StringToHash("Check");
        AnimatorAI stateAI = ScriptableObject.CreateInstance<AnimatorAI>();
        UnityAIEventData cond = Ip("AnimAiIfUserData", IP.Jmp, 2, IP.Jmp, 3, 0, (int)ValueOperation.Operation.Equal, 1);
        stateAI._enterEvents = new[] { new AnimatorAI.EventItem { _event = ScriptableObject.CreateInstance<AnimAiIfUserData>(), _eventData = cond._dataList } };
        UnityAI ai = Fighter(Group(1, Event("UnityAiNop")), Group(2, Add(1, 20), Event("UnityAiNop")), Group(3, Add(1, 30), Event("UnityAiNop")));
        Animator anim = ai.gameObject.AddComponent<Animator>();
        anim.AddState("Idle", 1f, true);
        anim.AddState(check, 1f, true);
        anim.AddBehaviour(check, stateAI);
        ai.userData[0] = Unit(slot0);
        anim.Play(check, 0);
        EngineHost.RunFrames(2);
        Assert.Equal(expected, U(ai, 1));
    }

    /// <summary>From its start: a script counts, branches on user data, sets a game global and fires a timer.</summary>
    [Fact]
    public void ScriptCountsBranchesSetsAGlobalAndItsTimerFiresATrigger()
    {
        Prefab("data/GameGlobal", p => Ai(p, true).gameObject.AddComponent<GameGlobal>());
        GameGlobal.Data[5] = Unit(0);
        UnityAI ai = Fighter(
            Group(1, Add(0, 1), Ip("UAiIfUserData", IP.Jmp, 2, IP.None, 0, 0, 3, (int)ValueOperation.Operation.NoLess), Sleep(0.04f), Event("UAiGroupLoop")),
            Group(2, Event("UAiSetGameGlobal", 5, 9, (int)DataList.VAROP._赋值), Event("UAiTimeTrigger", 0.1f, false, (int)ThreadDefine.Trigger.事件触发, 5), Event("UnityAiNop")),
            OnTrigger(3, TS._事件触发__不足 + 5, Event("UAiUserData", 1, 7, (int)DataList.VAROP._赋值)),
            Group(4, Add(3, 5), Event("UAiIfUserDataWait", 3, 8, (int)ValueOperation.Operation.Equal), Add(1, 1), Event("UnityAiNop")));
        EngineHost.RunFrames(9);
        Assert.Equal(3, U(ai, 0));
        Assert.Equal(9, (int)GameGlobal.Data[5]);
        Assert.Equal(0, U(ai, 1));
        EngineHost.RunFrames(6);
        Assert.Equal(7, U(ai, 1));
        Assert.Equal(3, U(ai, 0));

        // A slot that refers to slot 0: adding to it adds to slot 0, and a wait on it reads slot 0.
        ai.userData[3].valueType = DataList.ValueType.UserField;
        ai.JmpAiGroup(4, null);
        EngineHost.RunFrames(2);
        Assert.Equal(8, U(ai, 0));
        Assert.Equal(8, U(ai, 1));

        // A script with no user data of its own branches on the global slot 5 (9) and sets global 6.
        var check = new UAiIfGameGlobalList.Data { userDataHashId = 5, entrys = new[] { new UAiIfGameGlobalList.Entry { op = ValueOperation.Operation.Equal, var = Unit(9), ipType = IP.Jmp, gid = 2 } } };
        UnityAIEventData listCheck = Event("UAiIfGameGlobalList", new DataUnit(check));
        listCheck._dataList[-3] = Unit(0);
        GameObject bare = new GameObject("bare");
        bare.SetActive(false);
        Ai(bare, false, Group(1, listCheck, Event("UnityAiNop")), Group(2, Event("UAiSetGameGlobal", 6, 4, (int)DataList.VAROP._赋值)))._unityAiLinkData._userData = null;
        bare.SetActive(true);
        EngineHost.RunFrames(2);
        Assert.Equal(4, (int)GameGlobal.Data[6]);
        Assert.Empty(Exceptions());
    }

    /// <summary>
    /// What an event's return does to the walk: ExitEvent goes on in the same frame, Update
    /// (UnityAiNop) and WaitExecute (UAiSleep) keep the event, ExitEvent|NotCheckDistory
    /// (UAiRenderFrame) and a loop back (UAiGroupLoop) go on next frame, ExitGroup ends the group.
    /// </summary>
    [Fact]
    public void ReturnedStateKeepsTheEventEndsItOrEndsTheGroup()
    {
        UnityAI ai = Fighter(
            Group(1, Add(0, 1), Add(0, 1), Event("UAiRenderFrame"), Add(0, 10), Sleep(0.06f), Add(0, 100), Go(IP.Call, 2), Add(1, 1), Event("UAiGroupLoop")),
            Group(2, Add(2, 1), Go(IP.ExitGroup, 0), Add(2, 50)),
            Group(3, Add(3, 1), Event("UnityAiNop"), Add(3, 1)));
        var seen = new List<string>();
        for (int i = 0; i != 7; ++i)
        {
            EngineHost.Frame();
            seen.Add(U(ai, 0) + "/" + U(ai, 1) + "/" + U(ai, 2));
        }
        // Frame 1: Start walks to UAiRenderFrame, FixedUpdate goes on into the sleep (3 steps of 0.02).
        // Frame 3: the sleep ends, group 2 is called; frame 4: it runs and returns, the caller goes on
        // to the loop; frame 5: the loop starts again.
        Assert.Equal("12/0/0,12/0/0,112/0/0,112/1/1,114/1/1,124/1/1,124/1/1", string.Join(",", seen));

        ai.JmpAiGroup(3, null);
        EngineHost.RunFrames(3);
        Assert.Equal(1, U(ai, 3));
    }

    /// <summary>Call returns to the caller's next event, Jmp doesn't (from a trigger's group either); a missing group goes on; If/Else pick the branch.</summary>
    [Fact]
    public void CallReturnsJmpDoesNotAndIfElsePicksTheBranch()
    {
        UnityAI ai = Fighter(
            Group(1, Go(IP.Call, 2), Add(0, 1), Go(IP.Jmp, 99), Add(0, 2),
                Ip("UAiIfUserData", IP.Call, 4, IP.Call, 5, 0, 3, (int)ValueOperation.Operation.Equal), Go(IP.Jmp, 3), Add(0, 1000)),
            Group(2, Add(1, 1)),
            Group(3, Add(1, 10), Event("UnityAiNop")),
            Group(4, Add(2, 1)),
            Group(5, Add(2, 2)),
            OnTrigger(6, TS._事件触发__打开, Go(IP.Jmp, 2), Add(2, 100)));
        EngineHost.RunFrames(6);
        Assert.Equal(3, U(ai, 0));
        Assert.Equal(11, U(ai, 1));
        Assert.Equal(1, U(ai, 2));
        Assert.Equal(1, ai._mainThread.mainExecute.Count);

        // A trigger's group that jumps hands the main line over and ends.
        ai.Trigger(GameEnum.TriggerSource.Event, TS._事件触发__打开);
        EngineHost.RunFrames(1);
        Assert.Equal(12, U(ai, 1));
        Assert.Equal(1, U(ai, 2));
        Assert.Null(ai._mainThread.mainExecute.Front());
    }

    /// <summary>
    /// A trigger runs its group at once, inside the call; what stays runs on beside the main line;
    /// triggering it again (here by name) restarts it; a trigger no group takes returns false.
    /// </summary>
    [Fact]
    public void TriggerRunsItsGroupAtOnceThenInTheBackground()
    {
        UnityAI ai = Fighter(
            Group(1, Add(0, 1), Event("UAiGroupLoop")),
            OnTrigger(2, TS._事件触发__打开, Add(1, 1), Sleep(0.06f), Add(1, 10)));
        EngineHost.RunFrames(2);
        int main = U(ai, 0);
        RealTimeGroupExecute run = ai.TriggerWait(GameEnum.TriggerSource.Event, TS._事件触发__打开, null);
        Assert.Equal(1, U(ai, 1));
        Assert.Equal(main, U(ai, 0));
        EngineHost.RunFrames(1);
        ai.Trigger("事件触发|打开");
        Assert.True(run._delete);
        EngineHost.RunFrames(3);
        Assert.Equal(12, U(ai, 1));
        Assert.Equal(main + 4, U(ai, 0));
        Assert.False(ai.Trigger(GameEnum.TriggerSource.Event, TS._事件触发__关闭));
    }

    /// <summary>AiThreadCtrl: a thread not run by default starts on run; suspend holds it where it is; stop ends it and run starts it over.</summary>
    [Fact]
    public void ThreadStatesSuspendStopAndRun()
    {
        UnityAI ai = Fighter(
            new[]
            {
                Thread(2, true, Group(1, Add(2, 1), Go(IP.Jmp, 2)), Group(2, Add(1, 1), Event("UAiGroupLoop"))),
                Thread(3, false, Group(1, Add(3, 1), Event("UnityAiNop"))),
            },
            Group(1, Event("UnityAiNop")),
            OnTrigger(2, TS._事件触发__不足, Ctrl(2, State.suspend)),
            OnTrigger(3, TS._事件触发__更新, Ctrl(2, State.run)),
            OnTrigger(4, TS._事件触发__满足, Ctrl(2, State.stop)),
            OnTrigger(5, TS._事件触发__打开, Ctrl(3, State.run)));
        EngineHost.RunFrames(3);
        Assert.Equal(0, U(ai, 3));
        ai.Trigger(GameEnum.TriggerSource.Event, TS._事件触发__打开);
        Assert.Equal(1, U(ai, 3));
        // A trigger given to thread 2 until it stops goes to it while it runs.
        ai.SetTriggerPower(ThreadDefine.Trigger.事件触发, new TriggerPower.TPowerDataUnit
            { tPowerType = TriggerPower.TPowerType.gain, tPowerFinish = TriggerPower.TPowerFinish.threadStopFilter, threadId = 2, channel = 9 });
        Assert.Same(ai._subThread[0], ai.GetTriggerPower(ThreadDefine.Trigger.事件触发, 9));

        ai.Trigger(GameEnum.TriggerSource.Event, TS._事件触发__不足);
        int count = U(ai, 1);
        EngineHost.RunFrames(3);
        Assert.Equal(count, U(ai, 1));
        ai.Trigger(GameEnum.TriggerSource.Event, TS._事件触发__更新);
        EngineHost.RunFrames(3);
        Assert.Equal(count + 3, U(ai, 1));
        Assert.Equal(1, U(ai, 2));

        ai.Trigger(GameEnum.TriggerSource.Event, TS._事件触发__满足);
        Assert.Equal(State.stop, ai._subThread[0].GetThreadState());
        Assert.Null(ai._subThread[0].mainExecute.Front());
        Assert.Null(ai.GetTriggerPower(ThreadDefine.Trigger.事件触发, 9));
        EngineHost.RunFrames(3);
        Assert.Equal(count + 3, U(ai, 1));
        ai.Trigger(GameEnum.TriggerSource.Event, TS._事件触发__更新);
        Assert.Equal(2, U(ai, 2));
    }

    /// <summary>
    /// A monopoly holds the other threads (awaitOrders) and, with the self flag, drops its own
    /// thread's triggers; its end lets triggers in, but the held thread waits for AiThreadCtrl.
    /// </summary>
    [Fact]
    public void MonopolyHoldsTheOtherThreadsUntilReleased()
    {
        UnityAI ai = Fighter(
            new[] { Thread(2, true, Group(1, Add(1, 1), Event("UAiGroupLoop"))) },
            Group(1, Event("UAiIfUserDataWait", 3, 1, (int)ValueOperation.Operation.Equal), Event("UAiThreadMonopolyEnd"),
                Event("UAiIfUserDataWait", 3, 2, (int)ValueOperation.Operation.Equal), Ctrl(2, State.run), Event("UnityAiNop")),
            OnTrigger(2, TS._事件触发__打开, Event("UAiThreadMonopolyBegin", false, true, true)),
            OnTrigger(3, TS._事件触发__更新, Add(0, 1)));
        EngineHost.RunFrames(2);
        ai.Trigger(GameEnum.TriggerSource.Event, TS._事件触发__打开);
        int count = U(ai, 1);
        Assert.Equal(State.awaitOrders, ai._subThread[0].GetThreadState());
        Assert.False(ai.Trigger(GameEnum.TriggerSource.Event, TS._事件触发__更新));
        EngineHost.RunFrames(2);
        Assert.Equal(count, U(ai, 1));

        ai.userData[3] = Unit(1);
        EngineHost.RunFrames(2);
        Assert.Null(ai.threadMonopoly);
        Assert.True(ai.Trigger(GameEnum.TriggerSource.Event, TS._事件触发__更新));
        Assert.Equal(count, U(ai, 1));
        ai.userData[3] = Unit(2);
        EngineHost.RunFrames(2);
        Assert.True(U(ai, 1) > count);
        Assert.Equal(1, U(ai, 0));
    }

    /// <summary>UAiTriggerMutex starts another thread's mutex group, not again while it runs (the group of the event ends instead).</summary>
    [Fact]
    public void MutexStartsItsGroupOnceWhileItRuns()
    {
        AiThreadSrcData.EventGroup mutex = Group(2, Add(1, 1), Sleep(0.1f));
        mutex._mutexId = 4;
        UnityAI ai = Fighter(
            new[] { Thread(2, true, Group(1, Event("UnityAiNop")), mutex) },
            Group(1, Event("UnityAiNop")),
            OnTrigger(2, TS._事件触发__打开, Event("UAiTriggerMutex", 4, 1), Add(2, 1)));
        EngineHost.RunFrames(1);
        ai.Trigger(GameEnum.TriggerSource.Event, TS._事件触发__打开);
        ai.Trigger(GameEnum.TriggerSource.Event, TS._事件触发__打开);
        Assert.Equal(1, U(ai, 1));
        Assert.Equal(1, U(ai, 2));
        Assert.True(ai._subThread[0].FindTriggerMutex(ai, 4));
        EngineHost.RunFrames(6);
        ai.Trigger(GameEnum.TriggerSource.Event, TS._事件触发__打开);
        Assert.Equal(2, U(ai, 1));
        Assert.Equal(2, U(ai, 2));
    }

    /// <summary>An event class the factory doesn't know is logged and skipped; the group goes on.</summary>
    [Fact]
    public void UnknownEventIsLoggedAndTheGroupGoesOn()
    {
        UnityAI ai = Fighter(Group(1, Event("NoSuchEvent"), Add(0, 1), Event("UnityAiNop")));
        EngineHost.RunFrames(1);
        Assert.Equal(1, U(ai, 0));
        Assert.Contains(EngineHost.log, l => l.Contains("no find classHash ID" + Animator.StringToHash("NoSuchEvent")));
    }

    /// <summary>
    /// UAiPause stops the non-UI AIs (UI ones run on) until resumed; UAiSceneNodeStop
    /// freezes the node's animators and UAiSceneNodeResume lets them go on.
    /// </summary>
    [Fact]
    public void PauseStopsTheFightAndNodeStopFreezesAnimators()
    {
        UnityAI fighter = Fighter(Group(1, Add(0, 1), Event("UAiGroupLoop")));
        Animator anim = fighter.gameObject.AddComponent<Animator>();
        anim.AddState("idle", 1f, true);
        GameObject node = fighter.transform.parent.gameObject;
        UnityAI nodeAi = Ai(node, false,
            OnTrigger(1, TS._事件触发__关闭, Event("UAiSceneNodeStop")),
            OnTrigger(2, TS._事件触发__打开, Event("UAiSceneNodeResume")));
        UnityAI menu = Ai(new GameObject("pause menu"), true,
            Group(1, Add(0, 1), Event("UAiGroupLoop")),
            OnTrigger(2, TS._事件触发__关闭, Event("UAiPause", 0)),
            OnTrigger(3, TS._事件触发__打开, Event("UAiPause", 1)));
        menu.userData[0] = Unit(0);
        EngineHost.RunFrames(3);

        menu.Trigger(GameEnum.TriggerSource.UI, TS._事件触发__关闭);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(SceneManage.s_gamePush);
        int count = U(fighter, 0), menuCount = U(menu, 0);
        EngineHost.RunFrames(3);
        Assert.Equal(count, U(fighter, 0));
        Assert.Equal(menuCount + 3, U(menu, 0));
        menu.Trigger(GameEnum.TriggerSource.UI, TS._事件触发__打开);
        EngineHost.RunFrames(3);
        Assert.Equal(count + 3, U(fighter, 0));
        Assert.False(SceneManage.s_gamePush);

        nodeAi.Trigger(GameEnum.TriggerSource.Event, TS._事件触发__关闭);
        Assert.True(node.GetComponent<MapNodeSceneCtrl>().nodeStop);
        EngineHost.Frame();
        float frozen = anim.GetCurrentAnimatorStateInfo(0).normalizedTime;
        EngineHost.RunFrames(3);
        Assert.Equal(0f, anim.speed);
        Assert.Equal(frozen, anim.GetCurrentAnimatorStateInfo(0).normalizedTime);
        nodeAi.Trigger(GameEnum.TriggerSource.Event, TS._事件触发__打开);
        EngineHost.RunFrames(3);
        Assert.Equal(1f, anim.speed);
        Assert.True(anim.GetCurrentAnimatorStateInfo(0).normalizedTime > frozen);

        // A second stop and resume leave the animators at their speed too.
        nodeAi.Trigger(GameEnum.TriggerSource.Event, TS._事件触发__关闭);
        EngineHost.RunFrames(3);
        Assert.Equal(0f, anim.speed);
        nodeAi.Trigger(GameEnum.TriggerSource.Event, TS._事件触发__打开);
        EngineHost.RunFrames(3);
        Assert.Equal(1f, anim.speed);
        Assert.Empty(Exceptions());
    }

    /// <summary>Event data that names UAiScenePauseGame reaches it through the factory: 0 stops the node, 1 resumes it.</summary>
    [Fact]
    public void ScenePauseNamedByEventDataStopsAndResumesTheNode()
    {
        UnityAI fighter = Fighter(Group(1, Event("UAiScenePauseGame", 0), Event("UnityAiNop")),
            OnTrigger(2, TS._事件触发__打开, Event("UAiScenePauseGame", 1)));
        MapNodeSceneCtrl node = fighter.transform.parent.GetComponent<MapNodeSceneCtrl>();
        EngineHost.Frame();
        Assert.True(node.nodeStop);
        fighter.Trigger(GameEnum.TriggerSource.Event, TS._事件触发__打开);
        Assert.False(node.nodeStop);
        Assert.DoesNotContain(EngineHost.log, l => l.Contains("no find classHash ID"));
    }

    /// <summary>
    /// Spawners make the current hero (level, equipment and colour forms, bottles) and a
    /// wave of monsters from a prefab; the existence check on the spawners holds the scene script
    /// until every monster they made is dead or gone.
    /// </summary>
    [Fact]
    public void GeneratorsSpawnTheHeroAndAWaveThatTheExistenceCheckWatches()
    {
        int eve = Animator.StringToHash("EVE");
        GameObject heroPrefab = EngineHost.CreatePrefab("EVE");
        Ai(heroPrefab, false, OnTrigger(1, TS._角色形态__原形 + 3, Event("UAiUserData", 0, 3, (int)DataList.VAROP._赋值)),
            OnTrigger(2, TS._角色颜色__原色 + 2, Event("UAiUserData", 1, 2, (int)DataList.VAROP._赋值)))
            ._unityAiLinkData._userData = Params(0, 0);
        heroPrefab.GetComponent<UnityAI>().__hp = 100;
        Prefab("data/PlayerHeroData", p => p.AddComponent<PlayerHeroData>()._heroDefines = new[]
        {
            new PlayerHeroData.HeroDefine { name = "EVE", sid = eve, prefab = heroPrefab,
                levels = new[] { new GameDataSave.HeroLevel { attack = 10, hp = 50 } },
                equips = new[] { new GameDataSave.HeroEquip { sid = 1, unlock = true, triggerType = 3 } },
                color = new[] { new GameDataSave.HeroColor { sid = 1, unlock = true, triggerType = 2 } } },
        });
        Prefab("data/HeroGeniusData", p => p.AddComponent<HeroGeniusData>());
        GameDataSave.currPlayerData.UlockHero(eve);
        GameDataSave.HeroAttribute owned = GameDataSave.currPlayerData.GetHeroAttributeForSid(eve);
        owned.equipSid = 1;
        owned.colorSid = 1;
        GameDataSave.currPlayerData._heroSid = eve;
        GameDataSave.currPlayerData._bottle = 1;
        GameObject monster = EngineHost.CreatePrefab("slime");
        Ai(monster, false, Group(1, Event("UnityAiNop")));

        GameObject node = SceneNode();
        UnityAI heroSpawn = Spawner(node, new Vector3(1, 0, 0), 1, null);
        UnityAI[] spawners = { Spawner(node, new Vector3(5, 0, 0), 2, monster), Spawner(node, new Vector3(7, 0, 0), 2, monster) };
        UnityAIEventData check = Ip("UAiCheckExistObject", IP.Jmp, 2, IP.None, 0,
            new UnityObjectData(spawners[0].gameObject), new UnityObjectData(spawners[1].gameObject));
        // A third slot holds an object without a script, which the check does not wait for.
        check._dataList[2] = new UnityObjectData(new GameObject("rock"));
        check._dataList[1000] = new IntData(3);
        check._dataList[1001] = new BoolData(true);
        check._dataList[1002] = new BoolData(true);
        check._dataList[1003] = new BoolData(false);
        UnityAI scene = Ai(new GameObject("scene"), false, Group(1, check), Group(2, Add(0, 1), Event("UnityAiNop")));
        scene.transform.SetParent(node.transform);
        scene.userData[0] = Unit(0);
        EngineHost.RunFrames(2);

        UnityAI hero = heroSpawn.unityAiAcetes.unityAI;
        Assert.Equal("EVE(Clone)", hero.name);
        Assert.Same(node.transform, hero.transform.parent);
        Assert.Equal(new Vector3(1, 0, 0), hero.transform.position);
        Assert.Equal(UnityAiAcetes.RoleType.Hero, hero.unityAiAcetes.roleType);
        Assert.Equal(150, hero.maxHP);
        Assert.Equal(150, hero.HP);
        Assert.Equal(1, (int)hero.userData[4]);
        Assert.Equal(3, (int)hero.userData[0]);
        Assert.Equal(2, (int)hero.userData[1]);

        UnityAI[] wave = { spawners[0].unityAiAcetes.unityAI, spawners[1].unityAiAcetes.unityAI };
        Assert.Equal("slime(Clone)", wave[0].name);
        Assert.Equal(new Vector3(7, 0, 0), wave[1].transform.position);
        Assert.Equal(UnityAiAcetes.RoleType.Monster, wave[0].unityAiAcetes.roleType);
        Assert.Equal(30, wave[1].HP);
        Assert.Equal(2, wave[1].level);
        wave[0].HP = 0;
        EngineHost.RunFrames(2);
        Assert.Equal(0, U(scene, 0));
        Object.Destroy(wave[1].gameObject);
        EngineHost.RunFrames(3);
        Assert.Equal(1, U(scene, 0));
        Assert.Empty(Exceptions());
    }
    static UnityAI Spawner(GameObject node, Vector3 at, int mode, GameObject prefab)
    {
        GameObject go = new GameObject("spawner");
        go.transform.SetParent(node.transform);
        go.transform.position = at;
        UnityAIEventData e = Event("UAiSceneRoleGenerator", mode, prefab);
        e._dataList[5] = Unit(0f);
        e._dataList[6] = Unit(30);
        e._dataList[7] = Unit(2);
        e._dataList[8] = Unit(0);
        e._dataList[10] = Unit(false);
        e._dataList[102] = Unit(false);
        return Ai(go, false, Group(1, e));
    }
}
