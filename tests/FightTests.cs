/*
 * Builds small fight scenes from box colliders, trigger boxes and scripted AIs under a scene node,
 * then steps the engine host to check movement, blocking, attacks and damage, grabs, spawned
 * effects, presentation events and trigger-box reporting. FightKit supplies the collision pieces
 * these tests share with the camera tests. Trigger boxes send enter, exit or stay reports as a
 * trigger plus a channel, and an AI reacts to the select that On builds from the same pair.
 * Objects are built inactive and activated only once their AI and boxes are set, so they wake with
 * everything in place.
 */
using System;
using UnityEngine;
using Xunit;
using static TestWorld;
using static FightKit;

/// <summary>Collision builders shared by FightTests and CameraTests.</summary>
internal static class FightKit
{
    // Collision reports travel on a trigger chosen per prefab; an unused one serves here.
    public const ThreadDefine.Trigger Touch = ThreadDefine.Trigger.Reserved23;

    /// <summary>
    /// Packs a trigger and a channel into one select value as trigger × 100 + channel. A trigger
    /// valued 5 with channel 3 gives 503, so a channel of 100 or more would land in the next
    /// trigger's range.
    /// </summary>
    public static ThreadDefine.TriggerSelect On(ThreadDefine.Trigger trigger, int channel)
    {
        return (ThreadDefine.TriggerSelect)((int)trigger * 100 + channel);
    }

    /// <summary>
    /// The item a trigger box sends on enter, exit or stay; its trigger and channel must match the
    /// select built by On for the receiving AI to react.
    /// </summary>
    public static TriggerBox.TriggerItem Item(ThreadDefine.Trigger trigger, int channel)
    {
        return new TriggerBox.TriggerItem { _trigger = true, _triggerType = trigger, _channel = channel };
    }

    /// <summary>An inactive object with a box collider; activate it (or its root) to wake it.</summary>
    public static GameObject Body(Transform parent, string name, Vector3 pos, Vector3 size)
    {
        GameObject go = new GameObject(name);
        // Made inactive first so nothing wakes while the object is parented and placed; the
        // position is set after parenting, so pos is a world position.
        go.SetActive(false);
        go.transform.SetParent(parent);
        go.transform.position = pos;
        go.AddComponent<BoxCollider>().size = size;
        return go;
    }

    /// <summary>A trigger box: useData [0] resistance, [1] flags it offers, [2] flags it reacts to, [3] check method.</summary>
    public static TriggerBox Box(GameObject go, float resistance, TriggerBox.TriggerItem enter = null, TriggerBox.TriggerItem exit = null)
    {
        TriggerBox tb = go.AddComponent<TriggerBox>();
        // Offer and react flags are both 1, so any two boxes made here match each other; the
        // trigger-box test sets one offer to 2 to break the match.
        tb._useData = Params(resistance, 1, 1, 0);
        tb._triggerEnter = enter;
        tb._triggerExit = exit;
        return tb;
    }
}

/// <summary>
/// A role moves, turns, jumps, falls, lands, is blocked; attacks, hits, deaths, grabs, shots,
/// summons; sprites, colours, layers, sound; then the rules they rest on.
/// </summary>
public class FightTests
{
    /// <summary>
    /// xUnit builds a new instance per test, so every test starts from a reset world.
    /// </summary>
    public FightTests() { Reset(); }

    /// <summary>
    /// Hashes of the animator state names; Role adds them as states, events play them by hash, and
    /// State compares the current state against them.
    /// </summary>
    static readonly int Idle = Animator.StringToHash("Idle");
    static readonly int Walk = Animator.StringToHash("Walk");
    static readonly int Up = Animator.StringToHash("JumpUp");
    static readonly int Down = Animator.StringToHash("JumpDown");
    static readonly int Land = Animator.StringToHash("Land");
    static readonly int Attack = Animator.StringToHash("Attack");
    static readonly int Hit = Animator.StringToHash("Hit");

    static void Press(UnityAI ai, ThreadDefine.TriggerSelect input)
    {
        ai.Trigger(GameEnum.TriggerSource.Input, input);
    }

    /// <summary>
    /// A floor or wall block: its own AI registers what lands on it or runs into it (flags: 1 side
    /// managers, 2 left, 4 right) and lets go of it on exit.
    /// </summary>
    static GameObject Block(Transform node, string name, Vector3 pos, Vector3 size, int flags = 7)
    {
        GameObject go = Body(node, name, pos, size);
        // Resistance 100, far above a role body's 10; channel 0 reports enter and channel 1
        // reports exit.
        Box(go, 100f, Item(Touch, 0), Item(Touch, 1));
        // The default flags 7 turn on all three: side managers, left and right; the side-and-below
        // theory passes 0 to switch them off.
        Ai(go, false,
            OnTrigger(1, On(Touch, 0), Event("UAiCollideFloorEnter", flags, 0f, false, false, false, 0f)),
            OnTrigger(2, On(Touch, 1), Event("UAiCollideFloorExit")));
        go.SetActive(true);
        return go;
    }

    /// <summary>A character under the scene node: an animator with the states and a unit body box (bottom at pos.y).</summary>
    static GameObject Role(Transform node, string name, Vector3 pos, params int[] states)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        go.transform.SetParent(node);
        go.transform.position = pos;
        Animator anim = go.AddComponent<Animator>();
        foreach (int s in states) anim.AddState(s, 1f, true);
        // The body's centre sits half a unit above pos, so the unit box's bottom is at pos.y; the
        // body is active but waits on the inactive root.
        GameObject body = Body(go.transform, "body", pos + new Vector3(0, 0.5f, 0), Vector3.one);
        body.SetActive(true);
        // Resistance 10, which the push theory weighs the other role's 5 or 50 against.
        Box(body, 10f);
        return go;
    }

    static int State(GameObject go)
    {
        // Reads layer 0's current state hash, which is compared against the hashes above.
        return go.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).shortNameHash;
    }

    [Fact]
    public void RoleFallsOntoTheFloorWalksIntoAWallTurnsAndJumps()
    {
        Transform node = SceneNode().transform;
        Block(node, "floor", new Vector3(0, -0.5f, 0), new Vector3(40, 1, 2));
        Block(node, "wall", new Vector3(5.5f, 2, 0), new Vector3(1, 4, 2));
        GameObject hero = Role(node, "hero", new Vector3(0, 2, 0), Idle, Walk, Up, Down, Land);
        // Group 1 resumes gravity. Right moves the role and plays Walk, left moves with direction
        // argument 2, and A sets up and runs a gravity jump through Up, Down and Land.
        UnityAI ai = Ai(hero, false,
            Group(1, Event("UAiResumeGravitation", 1f)),
            OnTrigger(10, ThreadDefine.TriggerSelect._输入__右, Event("UAiMove", new Vector3(0.25f, 0, 0), 1), Event("RoleAiPlay", Walk, 0, 0, false, 0)),
            OnTrigger(11, ThreadDefine.TriggerSelect._输入__左, Event("UAiMove", new Vector3(0.25f, 0, 0), 2)),
            OnTrigger(12, ThreadDefine.TriggerSelect._输入__A_跳,
                Event("SetGravityRoleAi", new Vector2(2, 0), new Vector2(8, 0), 1f, 100f, Vector2.zero, 0f),
                Event("ExecuteGravity", 9.8f, Up, Down, Land, false),
                Event("RoleAiPlay", Land, 0, 0, false, 0)));
        hero.SetActive(true);

        // From y 2 the role falls onto the floor, whose top is at 0 (centre -0.5, height 1).
        EngineHost.RunSeconds(2f);
        Assert.True(ai.isOnFloor);
        Assert.Equal(0f, hero.transform.position.y, 2);

        // Forty right steps of 0.25 would carry the role 10 units, but the wall stops it first.
        for (int i = 0; i != 40; ++i)
        {
            Press(ai, ThreadDefine.TriggerSelect._输入__右);
            EngineHost.Frame();
        }
        Assert.Equal(Walk, State(hero));
        // The wall's face is at x 5, the body half a unit wide.
        Assert.Equal(4.5f, hero.transform.position.x, 2);

        // One left press turns the role (FaceLeft, 180° about y) and moves it 0.25 back from 4.5
        // to 4.25, so the move follows the facing.
        Press(ai, ThreadDefine.TriggerSelect._输入__左);
        Assert.Equal(GameEnum.Face.FaceLeft, ai.face);
        Assert.Equal(180f, hero.transform.localEulerAngles.y, 2);
        Assert.Equal(4.25f, hero.transform.position.x, 2);
        Press(ai, ThreadDefine.TriggerSelect._输入__A_跳);
        float top = 0;
        bool fell = false;
        // Sixty frames cover the whole jump while the loop tracks the peak and whether Down was
        // ever played.
        for (int i = 0; i != 60; ++i)
        {
            EngineHost.Frame();
            top = Math.Max(top, hero.transform.position.y);
            fell |= State(hero) == Down;
        }
        // Up 8, mass 9.8: a peak of about 1.6; the arc goes the way the role faces.
        Assert.InRange(top, 1.5f, 1.7f);
        Assert.True(fell);
        Assert.Equal(Land, State(hero));
        Assert.True(ai.isOnFloor);
        Assert.Equal(0f, hero.transform.position.y, 2);
        // Landing between 2 and 3 puts the arc to the left of the 4.25 take-off.
        Assert.InRange(hero.transform.position.x, 2f, 3f);
        Assert.Empty(Exceptions());
    }

    /// <summary>
    /// A hero at 0 whose X attack shows its attack box (x 1) for the 0.2 s attack state, and a
    /// monster at 1.6 that takes hits on channel 3 (then is knocked back) and dies on channel 4.
    /// The attack: no effect, hit-stop 0.1 (hero) and 0.2 (monster; the hero gets haltScale x 0.1
    /// more), knock-back x 4, hit channel 3, death channel 4, ATK scale [16] + [18]. After the
    /// hit-stop the hero calls its group 30, which sets its userData[0] to 1.
    /// </summary>
    static UnityAI[] Duel(Transform node, int monsterHp, float haltScale = 1f, int scaleInt = 1, float scaleFloat = 0.5f)
    {
        GameObject hero = Role(node, "hero", Vector3.zero, Idle);
        Animator anim = hero.GetComponent<Animator>();
        // The attack state lasts 0.2 s without looping, then goes back to Idle.
        anim.AddState(Attack, 0.2f, false);
        anim.AddTransition(Attack, Idle, 1f, 0f);
        AnimatorAI attackAI = ScriptableObject.CreateInstance<AnimatorAI>();
        attackAI._stateNameHash = Attack;
        attackAI.attackAttribute = Params(-1, 0.1f, 0.2f);
        // Written from index 10: [10] knock-back (4,0), [14] hit channel 3, [16] scaleInt, [17]
        // death channel 4 and [18] scaleFloat; the other slots hold 0 or 1.
        object[] slots = { new Vector2(4, 0), Vector2.zero, 1f, 0f, 3, 0f, scaleInt, 4, scaleFloat };
        for (int i = 0; i != slots.Length; ++i) attackAI.attackAttribute[10 + i] = Unit(slots[i]);
        anim.AddBehaviour(Attack, attackAI);

        // The attack box spans x 0.5..1.5 and the monster's body at 1.6 spans 1.1..2.1, so the two
        // overlap once the box is switched on.
        GameObject atk = Body(hero.transform, "atk", new Vector3(1, 0.5f, 0), Vector3.one);
        Box(atk, 0f, Item(Touch, 5));
        // The indicator entries at negative keys make the collide event call group 30 with
        // argument 0; the hit-stop test shows the call runs only after the hero's stop ends.
        UnityAIEventData collide = Event("UAiCollideAttack", new BoolData(true));
        collide._dataList[-1] = new IntData((int)UnityAiIndicator.IPtype.Call);
        collide._dataList[-2] = new IntData(30);
        collide._dataList[-3] = new IntData(0);
        // Group 1 is empty. The X group switches the attack box on, plays Attack and switches the
        // box off again, and the first duel test finds it off a second later.
        UnityAI heroAi = Ai(hero, false,
            Group(1),
            OnTrigger(10, ThreadDefine.TriggerSelect._输入__X_攻击,
                Event("UAiComponent", atk, 0, true), Event("RoleAiPlay", Attack, 1, 0, false, 0), Event("UAiComponent", atk, 0, false)),
            OnTrigger(11, On(Touch, 5), collide),
            Group(30, Event("UAiUserData", 0, 1, (int)DataList.VAROP._赋值)));
        // userData[0] starts at 0 so the hit-stop test can tell when group 30 has set it to 1.
        heroAi._unityAiLinkData._userData = Params(0);
        hero.SetActive(true);

        GameObject monster = Role(node, "monster", new Vector3(1.6f, 0, 0), Idle, Hit);
        // Hits on HitLogic channel 3 play Hit facing the attacker and apply gravity with the
        // knock-back; a death on channel 4 destroys the monster.
        UnityAI monAi = Ai(monster, false,
            OnTrigger(20, On(ThreadDefine.Trigger.HitLogic, 3),
                Event("UAiCollideHit", Hit, 0, 0, false, 0, (int)GameEnum.HitDirection.AttackFace, 0, haltScale),
                Event("ExecuteGravity", 9.8f, 0, 0, 0, true)),
            OnTrigger(21, On(ThreadDefine.Trigger.Death, 4), Event("UAiDestroyObject", monster)));
        // HP is set before activation so it is in place when the monster wakes.
        monAi.__hp = monsterHp;
        monster.SetActive(true);
        monAi.unityAiAcetes.roleType = UnityAiAcetes.RoleType.Monster;
        // One frame lets both roles wake before the caller presses X.
        EngineHost.Frame();
        return new[] { heroAi, monAi };
    }

    [Fact]
    public void AttackBoxHitsTheMonsterKnocksItBackAndKillsItForExp()
    {
        int heroSid = Animator.StringToHash("EVE");
        // A hero record whose sid matches the current hero, so the kill's exp is credited
        // somewhere the assertion can read it back.
        GameDataSave.currPlayerData._heroAttributes = new[] { new GameDataSave.HeroAttribute { sid = heroSid } };
        GameDataSave.currPlayerData._heroSid = heroSid;
        Prefab("data/PlayerHeroData", p => p.AddComponent<PlayerHeroData>()._heroDefines = new PlayerHeroData.HeroDefine[0]);
        // A global AI that adds 1 to its userData[0] on the monster-death trigger; the test reads
        // it back as GameGlobal.Data[0].
        Prefab("data/GameGlobal", p =>
            Ai(p, true, OnTrigger(1, ThreadDefine.TriggerSelect._全局__怪物死亡, Event("UAiUserData", 0, 1, (int)DataList.VAROP._累加)))
                ._unityAiLinkData._userData = Params(0));
        UnityAI[] duel = Duel(SceneNode().transform, 30);
        UnityAI hero = duel[0], monster = duel[1];
        // A role with no saved talents (sid 0) gets an empty RoleGenius, which its hits go through.
        hero.CalculateMaxHP(0);
        hero.level = 12;
        hero.equipAttack = 5;
        hero.levelAttack = 10;
        monster.level = 10;
        monster.exp = 7;

        Press(hero, ThreadDefine.TriggerSelect._输入__X_攻击);
        EngineHost.Frame();
        // ATK = ceil(15 x 1.5) = 23; two levels above the monster: ceil(23 x 1.1) = 26.
        Assert.Equal(4, monster.HP);
        // The hero is on the left, so the monster turns left to face it.
        Assert.Equal(GameEnum.Face.FaceLeft, monster.face);
        Assert.Equal(Hit, State(monster.gameObject));
        Assert.True(hero.isHaltTime && monster.isHaltTime);
        EngineHost.RunSeconds(1f);
        // The x 4 knock-back carries it from 1.6 to about 3.4..3.7 within the second.
        Assert.InRange(monster.transform.position.x, 3.4f, 3.7f);
        Assert.False(hero.transform.Find("atk").gameObject.activeSelf);

        // Back in reach, the next hit of 26 exceeds the 4 HP left, which sends death on channel 4.
        monster.transform.position = new Vector3(1.6f, 0, 0);
        Press(hero, ThreadDefine.TriggerSelect._输入__X_攻击);
        EngineHost.RunFrames(2);
        // Within two frames the monster is destroyed, its exp of 7 is credited, the global counter
        // reads 1 and the kill monitor counts one kill.
        Assert.True(monster == null);
        Assert.Equal(7, GameDataSave.currPlayerData.GetPlayerHeroAttribute().attLevel.currExp);
        Assert.Equal(1, (int)GameGlobal.Data[0]);
        Assert.Equal(1, hero.lastKillMonitor.times);
        Assert.Empty(Exceptions());
    }

    [Fact]
    public void GrabHoldsTheMonsterAtTheHandThenLetsItGo()
    {
        Transform node = SceneNode().transform;
        GameObject hero = Role(node, "hero", Vector3.zero, Idle);
        GameObject hand = new GameObject("hand");
        hand.transform.SetParent(hero.transform);
        hand.transform.position = new Vector3(1, 1, 0);
        GameObject grab = Body(hero.transform, "grab", new Vector3(1, 0.5f, 0), Vector3.one);
        grab.SetActive(true);
        Box(grab, 0f, Item(Touch, 6));
        Ai(hero, false, OnTrigger(10, On(Touch, 6), Event("UAiCollideCatch", hand, 0.2f, 1), Event("UAiCollideCatchClear", hand)));
        hero.SetActive(true);
        GameObject monster = Role(node, "monster", new Vector3(1.4f, 0, 0), Idle);
        UnityAI monAi = Ai(monster, false);
        monster.SetActive(true);

        EngineHost.Frame();
        Assert.Equal(new Vector3(1, 1, 0), monster.transform.position);
        Assert.True(monAi.GetSkipGravitation());
        hero.transform.position = new Vector3(2, 0, 0);
        EngineHost.Frame();
        Assert.Equal(new Vector3(3, 1, 0), monster.transform.position);

        EngineHost.RunSeconds(0.3f);
        Assert.False(monAi.GetSkipGravitation());
        Assert.Equal(0, hand.GetComponent<CatchManage>().catchCount);
        hero.transform.position = new Vector3(-2, 0, 0);
        EngineHost.Frame();
        Assert.Equal(new Vector3(3, 1, 0), monster.transform.position);
        Assert.Empty(Exceptions());
    }

    [Fact]
    public void EffectsSpawnAShotThatFliesItsDistanceAndASummonThatSharesTheAttack()
    {
        Transform node = SceneNode().transform;
        GameObject shot = EngineHost.CreatePrefab("shot");
        // The shot prefab's AI runs UAiShot when the effect emitter trigger fires.
        Ai(shot, false, OnTrigger(1, ThreadDefine.TriggerSelect._特效触发__发射器, Event("UAiShot")));
        GameObject pet = EngineHost.CreatePrefab("pet");
        pet.AddComponent<SummonObject>();
        Ai(pet, false);

        GameObject hero = Role(node, "hero", Vector3.zero, Idle);
        UnityAI heroAi = Ai(hero, false,
            OnTrigger(10, ThreadDefine.TriggerSelect._输入__B_技能, Event("UAiPlayerEffect", 1), Event("UAiPlayerEffect", 2)));
        // Effect 1 spawns the shot at offset (0.5, 1, 0) with a step of 0.25 and a range of 3;
        // effect 2 spawns the pet one unit ahead.
        heroAi._unityAiLinkData._effects = new[]
        {
            new GameStruct.EffectUnit { _sid = 1, _effectRes = shot, _offset = new Vector3(0.5f, 1, 0), _classHash = Animator.StringToHash("EffectShot"),
                _data = Params(Vector3.zero, 0.25f, 3f, Vector3.zero, 0f) },
            new GameStruct.EffectUnit { _sid = 2, _effectRes = pet, _offset = new Vector3(1, 0, 0), _classHash = Animator.StringToHash("EffectSummon") },
        };
        heroAi.equipAttack = 6;
        heroAi.levelAttack = 9;
        hero.SetActive(true);
        // Facing left is set after activation, and the spawn offsets are mirrored by it, so the
        // pet lands at x -1.
        heroAi.face = GameEnum.Face.FaceLeft;
        EngineHost.Frame();

        Press(heroAi, ThreadDefine.TriggerSelect._输入__B_技能);
        // Spawned effects are placed under the scene node's "effect" child.
        Transform effects = node.Find("effect");
        UnityAI bullet = effects.Find("shot(Clone)").GetComponent<UnityAI>();
        UnityAI summon = effects.Find("pet(Clone)").GetComponent<UnityAI>();
        Assert.Equal(new Vector3(-1, 0, 0), summon.transform.position);
        // The summon's attack power is the hero's 6 + 9 = 15.
        Assert.Equal(15f, summon.attackPower);
        Assert.Same(heroAi, summon.GetComponent<SummonObject>()._masterAi);
        Assert.Equal(GameEnum.Face.FaceLeft, bullet.face);

        EngineHost.RunFrames(30);
        // Fired to the left from (-0.5, 1) in steps of 0.25: it stops once 3 units out.
        Assert.InRange(bullet.transform.position.x, -3.76f, -3.49f);
        Assert.Equal(1f, bullet.transform.position.y, 3);
        // After thirty frames no EffectBase component is left on the hero.
        Assert.Empty(hero.GetComponents<EffectBase>());
        Assert.Empty(Exceptions());
    }

    [Fact]
    public void PresentationEventsChangeSpritesColoursLayersAndPlayAndClearSound()
    {
        // Render layer sid 7 maps to the engine sorting layer "Role".
        Prefab("data/LayerManageData", p => p.AddComponent<LayerManageData>()._layerInfoArray =
            new[] { new GameStruct.RenderLayerInfo { _sid = 7, _name = "role", _engineLayerName = "Role" } });
        Transform node = SceneNode().transform;
        Sprite sprite = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
        Material glow = new Material(Shader.Find("Sprites/Default"));
        // One-second sound clips and a ten-second music clip, at 44100 Hz.
        AudioClip step = AudioClip.Create("step", 44100, 1, 44100, false);
        AudioClip shout = AudioClip.Create("shout", 44100, 1, 44100, false);
        AudioClip theme = AudioClip.Create("theme", 441000, 1, 44100, false);
        AudioManager.soundVolume = 0.8f;
        AudioManager.musicVolume = 0.6f;

        GameObject[] roles = new GameObject[2];
        SpriteRenderer[] skins = new SpriteRenderer[2];
        for (int i = 0; i != 2; ++i)
        {
            roles[i] = Role(node, "role" + i, new Vector3(i * 3, 0, 0), Idle);
            GameObject skin = new GameObject("skin");
            skin.transform.SetParent(roles[i].transform);
            skins[i] = skin.AddComponent<SpriteRenderer>();
            skins[i].sortingOrder = 3;
        }
        Ai(roles[0], false,
            Group(1,
                Event("UAiSpriteRendererChangeSprite", skins[0], sprite),
                Event("UAiSpriteRendererChangeColor", skins[0], new Vector3(1f, 0.5f, 0.25f), 0.75f),
                Event("UAiSpriteSwitchMaterial", skins[0], glow),
                Event("UAiRenderLayer", 7),
                Event("UAiAudioPlay", step, 0, false),
                Event("UAiAudioPlay", shout, 1, false),
                Event("UAiAudioPlay", theme, 2, true),
                Event("UAiSetTempMusicVolume", 0.5f)),
            OnTrigger(2, ThreadDefine.TriggerSelect._事件顺序__0, Event("UAiSpriteHide", skins[0].gameObject, true), Event("UAiClearAllMusic")));
        Ai(roles[1], false, Group(1, Event("UAiRenderLayer", 7)));
        roles[0].SetActive(true);
        roles[1].SetActive(true);
        EngineHost.Frame();

        Assert.Same(sprite, skins[0].sprite);
        // The colour vector is laid out red, blue, green.
        Assert.Equal(new Color(1f, 0.25f, 0.5f, 0.75f), skins[0].color);
        Assert.Same(glow, skins[0].sharedMaterial);
        // Each object gets the next block of 100 orders from 10000, added to its own.
        Assert.Equal("Role", skins[0].sortingLayerName);
        Assert.Equal(10003, skins[0].sortingOrder);
        Assert.Equal(10103, skins[1].sortingOrder);

        AudioSource[] sources = GameObject.Find("__AudioManager__").GetComponents<AudioSource>();
        AudioSource music = Array.Find(sources, a => a.clip == theme);
        Assert.True(music.isPlaying && music.loop);
        // Music volume is 0.6 × the temporary 0.5 = 0.3, while sounds play at the 0.8 sound
        // volume.
        Assert.Equal(0.3f, music.volume, 3);
        AudioSource low = Array.Find(sources, a => a.clip == step), high = Array.Find(sources, a => a.clip == shout);
        Assert.Equal(0.8f, low.volume, 3);
        // In Unity a lower priority number is more important, so the sound on channel 1 outranks
        // the one on channel 0.
        Assert.True(low.isPlaying && high.isPlaying && low.priority > high.priority);

        // The event trigger hides the sprite and clears all music.
        roles[0].GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件顺序__0);
        Assert.False(skins[0].enabled);
        Assert.False(music.isPlaying);
        Assert.Empty(Exceptions());
    }

    // ---- the rules these rest on ----

    [Theory]
    [InlineData(0f, 0f, 0, 0f, 1, 1, 1)]        // no attack at all still hits for 1
    [InlineData(10f, 0f, 0, 0.5f, 5, 9, 10)]    // scale below 1 counts as 1; a lower attacker does not weaken the hit
    public void HitDamageIsAttackPowerTimesScaleTimesTheLevelGap(float equip, float levelAttack, int scaleInt, float scaleFloat, int heroLevel, int monsterLevel, int loss)
    {
        // HP 100 is more than any row deals, so the loss is read as 100 minus the HP left.
        UnityAI[] duel = Duel(SceneNode().transform, 100, 1f, scaleInt, scaleFloat);
        duel[0].equipAttack = (int)equip;
        duel[0].levelAttack = levelAttack;
        duel[0].level = heroLevel;
        duel[1].level = monsterLevel;
        Press(duel[0], ThreadDefine.TriggerSelect._输入__X_攻击);
        EngineHost.Frame();
        Assert.Equal(100 - loss, duel[1].HP);
    }

    [Fact]
    public void HitStopFreezesBothSidesAndTheAttackGoesOnOnlyAfterItsOwnStopEnds()
    {
        UnityAI[] duel = Duel(SceneNode().transform, 100, 2f);
        UnityAI hero = duel[0], monster = duel[1];
        Press(hero, ThreadDefine.TriggerSelect._输入__X_攻击);
        EngineHost.Frame();
        // Hero: 0.1 of its own plus 2 x 0.1 from the hit = 0.3 s; monster: 0.2 s.
        EngineHost.RunSeconds(0.14f);
        // At 0.14 s both stops are still running: both animators are frozen and group 30 has not
        // run.
        Assert.Equal(0f, hero.GetComponent<Animator>().speed);
        Assert.Equal(0f, monster.GetComponent<Animator>().speed);
        Assert.Equal(0, (int)hero.userData[0]);
        EngineHost.RunSeconds(0.1f);
        // At 0.24 s the monster's 0.2 s stop is over, but the hero's 0.3 s stop still holds and
        // group 30 still waits.
        Assert.Equal(1f, monster.GetComponent<Animator>().speed);
        Assert.True(hero.isHaltTime);
        Assert.Equal(0, (int)hero.userData[0]);
        EngineHost.RunSeconds(0.1f);
        // At 0.34 s the hero's stop has ended, and the pending call has set userData[0].
        Assert.False(hero.isHaltTime);
        Assert.Equal(1f, hero.GetComponent<Animator>().speed);
        Assert.Equal(1, (int)hero.userData[0]);
    }

    [Theory]
    [InlineData(7, 4f, 0f, -0.25f, 0f, 1.5f, 0f)]   // into the right side: pushed back out to the right
    [InlineData(7, 0f, -4.5f, 0f, 0.25f, 0f, -1.5f)]  // up into the bottom: pushed back down, not landed
    [InlineData(0, 4f, 0f, -0.25f, 0f, -1f, 0f)]    // side managers off: it goes through
    public void ABlockMetFromTheSideOrBelowIsNoFloor(int flags, float x, float y, float dx, float dy, float endX, float endY)
    {
        Transform node = SceneNode().transform;
        // The block spans -1..1 on x and y; the role's body centre is at (x, y) because Role adds
        // half a unit.
        Block(node, "block", Vector3.zero, new Vector3(2, 2, 2), flags);
        GameObject role = Role(node, "role", new Vector3(x, y - 0.5f, 0), Idle);
        UnityAI ai = Ai(role, false);
        role.SetActive(true);
        // Twenty steps move the role 5 units: from x 4 to -1, or from y -4.5 to 0.5. Pushed back,
        // it rests against the right face at 1.5 or under the bottom at -1.5, which is the face at
        // ±1 plus the half-unit body. With flags 0 it reaches -1.
        for (int i = 0; i != 20; ++i)
        {
            role.transform.position += new Vector3(dx, dy, 0);
            EngineHost.Frame();
        }
        Assert.Equal(endX, role.transform.position.x, 2);
        Assert.Equal(endY - 0.5f, role.transform.position.y, 2);
        // Side and bottom contacts do not count as standing on a floor.
        Assert.False(ai.isOnFloor);
    }

    [Theory]
    [InlineData(5f, true)]
    [InlineData(50f, false)]
    public void WalkingIntoALighterBodyPushesItAndIntoAHeavierOneHalvesTheStep(float resistance, bool pushed)
    {
        Transform node = SceneNode().transform;
        GameObject hero = Role(node, "hero", Vector3.zero, Idle);
        // The hero's body reports contact on every physics step on Touch channel 9, which runs
        // UAiCollideBlock.
        hero.transform.Find("body").GetComponent<TriggerBox>()._triggerStay = Item(Touch, 9);
        UnityAI heroAi = Ai(hero, false,
            OnTrigger(10, ThreadDefine.TriggerSelect._输入__右, Event("UAiMove", new Vector3(0.2f, 0, 0), 1)),
            OnTrigger(11, On(Touch, 9), Event("UAiCollideBlock")));
        heroAi._blockSlow = true;
        hero.SetActive(true);
        // The other body spans 0.6..1.6, 0.1 past the hero's right face at 0.5.
        GameObject other = Role(node, "other", new Vector3(1.1f, 0, 0), Idle);
        other.transform.Find("body").GetComponent<TriggerBox>()._useData[0] = Unit(resistance);
        Ai(other, false);
        other.SetActive(true);
        for (int i = 0; i != 6; ++i)
        {
            Press(heroAi, ThreadDefine.TriggerSelect._输入__右);
            EngineHost.Frame();
        }
        // Touching from the second step on, the blocker is known from the third.
        if (pushed)
        {
            // Six steps of 0.2 reach 1.2 in full, and the lighter body (5 against the hero's 10)
            // has been pushed 0.8 along.
            Assert.Equal(1.2f, hero.transform.position.x, 3);
            Assert.Equal(1.9f, other.transform.position.x, 3);
        }
        else
        {
            // Against resistance 50 the hero ends 0.3 short of 1.2. A halved step loses 0.1, so
            // three steps were halved, and the other body does not move.
            Assert.Equal(0.9f, hero.transform.position.x, 3);
            Assert.Equal(1.1f, other.transform.position.x, 3);
        }
    }

    [Fact]
    public void TriggerBoxReportsOnlyMatchingBoxesAndClosesContactWhenTheOtherGoes()
    {
        Transform node = SceneNode().transform;
        GameObject sensor = Body(node, "sensor", Vector3.zero, Vector3.one);
        TriggerBox tb = Box(sensor, 0f, Item(Touch, 0), Item(Touch, 1));
        // With this set, switching a touching box off sends the sensor its exit at once.
        tb._otherDisableOnTriggerExitToMe = true;
        Ai(sensor, false,
            OnTrigger(1, On(Touch, 0), Event("UAiUserData", 0, 1, (int)DataList.VAROP._累加)),
            OnTrigger(2, On(Touch, 1), Event("UAiUserData", 1, 1, (int)DataList.VAROP._累加)))._unityAiLinkData._userData = Params(0, 0);
        sensor.SetActive(true);
        GameObject[] others = new GameObject[3];
        for (int i = 0; i != 3; ++i)
        {
            others[i] = Body(node, "other" + i, new Vector3(0.5f, 0, 0), Vector3.one);
            Box(others[i], 0f);
        }
        others[0].GetComponent<TriggerBox>()._useData[1] = Unit(2);   // offers no flag the sensor takes
        others[1].GetComponent<TriggerBox>()._collideUserType = 3;      // another kind of box
        foreach (GameObject o in others) o.SetActive(true);
        DataList seen = sensor.GetComponent<UnityAI>().userData;

        EngineHost.Frame();
        // Only other2 matches, because other0 offers flag 2 and other1 is another box kind: one
        // enter and no exit.
        Assert.Equal(1, (int)seen[0]);
        Assert.Equal(0, (int)seen[1]);
        // Switched off, it sends the exit the physics step does not.
        others[2].SetActive(false);
        Assert.Equal(1, (int)seen[1]);
        // Switched back on, other2 enters again.
        others[2].SetActive(true);
        EngineHost.Frame();
        Assert.Equal(2, (int)seen[0]);
        // At x 3 its box spans 2.5..3.5, clear of the sensor's -0.5..0.5, so the physics step
        // sends the second exit.
        others[2].transform.position = new Vector3(3, 0, 0);
        EngineHost.Frame();
        Assert.Equal(2, (int)seen[1]);
        Assert.Empty(Exceptions());
    }
}
