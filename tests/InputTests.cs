/*
 * Drives input from keys and pad controls to characters: the scene's InputAi reads keys set
 * through EngineHost and InControl pad values, and routes them to characters whose scripts
 * installed an input link. It turns them into named triggers, which InputTestLog records through
 * UAiCallFunction. Key, Pad and Step advance two frames and clear every log between them, so each
 * result holds only what one step delivered. Other tests cover pad vibration gated by
 * InputAi.JoystickVibrate, rebinding a key from a UI label, hint bars that follow the last used
 * device, link priority, and the timing of direction pulses.
 */
using System.Collections.Generic;
using InControl;
using PlayerInput;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Records the input triggers an AI's event groups pass on (called by UAiCallFunction).</summary>
public class InputTestLog : MonoBehaviour
{
    /// <summary>
    /// Static so Step can clear every instance's log at once; it outlives each test, which is why
    /// the test class constructor empties it.
    /// </summary>
    public static readonly List<InputTestLog> all = new List<InputTestLog>();
    /// <summary>
    /// Trigger names in arrival order; Step clears it before the frame whose results it returns.
    /// </summary>
    public List<string> got = new List<string>();

    void Awake()
    {
        // Hero adds this to an active object, so Awake runs during AddComponent and the log is
        // listed before the character's script exists.
        all.Add(this);
    }

    public void Got(string trigger)
    {
        // Duplicates are kept, so a trigger sent twice in one step shows twice.
        got.Add(trigger);
    }
}

/// <summary>Input routing and pad vibration, rebinding and button hints.</summary>
public class InputTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every one: it resets the
    /// shared world and empties the static log list left by the previous test.
    /// </summary>
    public InputTests()
    {
        TestWorld.Reset();
        InputTestLog.all.Clear();
    }

    /// <summary>
    /// Bits 0 through 25 set: (1 &lt;&lt; 26) - 1 = 67108863. It is passed as a link's code mask so
    /// the link asks for every code in that range.
    /// </summary>
    const int AllCodes = (1 << 26) - 1;

    /// <summary>The scene's InputAi, as each scene has one.</summary>
    static InputAi StartInputAi()
    {
        return TestWorld.Ai<InputAi>(new GameObject("InputAi"), true);
    }

    /// <summary>
    /// A character under a scene node whose script installs its input link (codes, level), logs
    /// every input trigger it gets by name, and runs onBack when it gets Back.
    /// </summary>
    static InputTestLog Hero(string name, InputControlService.Level level, int codes, params UnityAIEventData[] onBack)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(TestWorld.SceneNode().transform);
        InputTestLog log = go.AddComponent<InputTestLog>();
        var groups = new List<AiThreadSrcData.EventGroup>();
        // Group 1 installs the link with the given codes and level; the trigger groups get ids 2,
        // 3, ... from groups.Count + 1.
        groups.Add(TestWorld.Group(1, TestWorld.Event("UAiInputInstall", codes, (int)level)));
        // Walks TriggerSelect in enum order from _输入__空 to _输入__NoLeftRight, so which triggers are
        // logged depends on that range being contiguous.
        for (var sel = ThreadDefine.TriggerSelect._输入__空; sel <= ThreadDefine.TriggerSelect._输入__NoLeftRight; sel++)
        {
            // Substring(5) drops the five-character prefix "_输入__", so for example _输入__Back is
            // logged as "Back".
            var events = new List<UnityAIEventData> { TestWorld.Event("UAiCallFunction", "InputTestLog", "Got", 0, sel.ToString().Substring(5)) };
            // The extra events come after the log call, so Back is recorded before onBack runs.
            if (sel == ThreadDefine.TriggerSelect._输入__Back) events.AddRange(onBack);
            groups.Add(TestWorld.OnTrigger(groups.Count + 1, sel, events.ToArray()));
        }
        TestWorld.Ai(go, false, groups.ToArray());
        return log;
    }

    /// <summary>
    /// Holds or lets go of a key (or moves a pad control) and returns what the log got in the step
    /// after: the change is read in the frame's Update and sent at the next fixed step.
    /// </summary>
    static List<string> Key(InputTestLog log, KeyCode key, bool down)
    {
        EngineHost.SetKey(key, down);
        return Step(log);
    }

    static List<string> Pad(InputTestLog log, InputControlType control, float value)
    {
        // Sets the control on whatever InControl device is active; Step then does the same
        // two-frame read as Key.
        InControl.InputManager.ActiveDevice.SetControlValue(control, value);
        return Step(log);
    }

    static List<string> Step(InputTestLog log)
    {
        // The first frame takes the change in and lets anything still pending go out.
        EngineHost.Frame();
        // Clearing between the frames drops that earlier output, so the result is only what the
        // second frame sent.
        InputTestLog.all.ForEach(l => l.got.Clear());
        EngineHost.Frame();
        // Copied so a later clear of log.got cannot empty the returned list.
        return new List<string>(log.got);
    }

    /// <summary>
    /// What a step sends while no direction is held: NoLeftRight, then 空, in that order.
    /// </summary>
    static readonly string[] Idle = { "NoLeftRight", "空" };

    static string[] IdleAnd(string code)
    {
        // Button steps expect the idle pair first and the button trigger last, e.g. J down gives
        // NoLeftRight, 空, X_攻击.
        return new[] { "NoLeftRight", "空", code };
    }

    [Fact]
    public void KeysAndPadReachTheInstalledCharacterAsInputTriggersUnlessDisabled()
    {
        StartInputAi();
        InputTestLog hero = Hero("hero", InputControlService.Level.High, AllCodes);
        foreach (var k in new[] { (KeyCode.J, "X_攻击", "X_Up"), (KeyCode.K, "A_跳", "A_Up"), (KeyCode.L, "B_技能", "B_Up"), (KeyCode.I, "Y_补血", "Y_Up") })
        {
            // Each tuple is key, trigger on press, trigger on release; a release sends its _Up
            // trigger after the idle pair.
            Assert.Equal(IdleAnd(k.Item2), Key(hero, k.Item1, true));
            Assert.Equal(IdleAnd(k.Item3), Key(hero, k.Item1, false));
        }
        // A held horizontal direction replaces the whole idle pair: only the direction and its
        // first pulse arrive.
        Assert.Equal(new[] { "左", "PulseLeft" }, Key(hero, KeyCode.A, true));
        Assert.Equal(Idle, Key(hero, KeyCode.A, false));
        Assert.Equal(new[] { "右", "PulseRight" }, Key(hero, KeyCode.D, true));
        // The release is not checked; the call only returns the key to up before the next case.
        Key(hero, KeyCode.D, false);
        // A vertical direction still sends NoLeftRight, since nothing horizontal is held, but 上
        // takes the place of 空.
        Assert.Equal(new[] { "NoLeftRight", "上", "PulseUp" }, Key(hero, KeyCode.W, true));
        Key(hero, KeyCode.W, false);
        Assert.Equal(new[] { "NoLeftRight", "下", "PulseDown" }, Key(hero, KeyCode.S, true));
        Key(hero, KeyCode.S, false);

        // The pad's buttons and stick; a held attack is sent again every step.
        Assert.Equal(IdleAnd("X_攻击"), Pad(hero, InputControlType.Action3, 1f));
        // A bare Step with Action3 still at 1 repeats X_攻击.
        Assert.Equal(IdleAnd("X_攻击"), Step(hero));
        Assert.Equal(IdleAnd("X_Up"), Pad(hero, InputControlType.Action3, 0f));
        Assert.Equal(IdleAnd("A_跳"), Pad(hero, InputControlType.Action1, 1f));
        Assert.Equal(IdleAnd("A_Up"), Pad(hero, InputControlType.Action1, 0f));
        Assert.Equal(new[] { "左", "PulseLeft" }, Pad(hero, InputControlType.LeftStickLeft, 0.8f));
        // 0.1 on the stick counts as released and gives the idle pair, while 0.8 counted as left.
        Assert.Equal(Idle, Pad(hero, InputControlType.LeftStickLeft, 0.1f));

        // Disabled input sends nothing, and what was pressed meanwhile is dropped.
        InputAi.disable = true;
        // With disable set, the step delivers nothing at all, not even the idle pair.
        Assert.Empty(Pad(hero, InputControlType.Action2, 1f));
        InputAi.disable = false;
        // Action2 is still at 1 here, so this checks that the press is neither replayed nor
        // reported as held.
        Assert.Equal(Idle, Step(hero));

        // After the pad, keys reach the character again while a hint bar is on screen.
        HintBar(out _);
        // No Step runs between the bar's creation and this key, so the switch from pad back to
        // keys happens within this one step.
        Assert.Equal(IdleAnd("X_攻击"), Key(hero, KeyCode.J, true));
        Assert.Empty(TestWorld.Exceptions());
    }

    [Fact]
    public void PadVibratesOnlyWhenTheSettingAllowsAndStopsWithinTwoSeconds()
    {
        InputDevice pad = InControl.InputManager.ActiveDevice;
        // The event asks for 0.5 left, 0.8 right and a duration of 3; with JoystickVibrate still
        // off, the motors stay at 0.
        TestWorld.Ai(new GameObject("hit"), true, TestWorld.Group(1, TestWorld.Event("UAiPadVibrate", 0.5f, 0.8f, 3f)));
        EngineHost.Frame();
        Assert.Equal(0f, pad.LeftMotor);

        // Set before the second script starts, so its event reaches the motors.
        InputAi.JoystickVibrate = true;
        TestWorld.Ai(new GameObject("hit"), true, TestWorld.Group(1, TestWorld.Event("UAiPadVibrate", 0.5f, 0.8f, 3f)));
        EngineHost.Frame();
        Assert.Equal(0.5f, pad.LeftMotor);
        Assert.Equal(0.8f, pad.RightMotor);
        // Although the event passed 3, the right motor is expected to be off by 2.1 seconds, while
        // it still runs at 1.9.
        EngineHost.RunSeconds(1.9f);
        Assert.Equal(0.8f, pad.RightMotor);
        EngineHost.RunSeconds(0.2f);
        Assert.Equal(0f, pad.RightMotor);
    }

    [Fact]
    public void ClickingAKeyLabelRebindsItsActionAndTheBindingsAreSavedAndReset()
    {
        StartInputAi();
        InputTestLog hero = Hero("hero", InputControlService.Level.High, AllCodes);
        GameObject go = new GameObject("rebind X");
        // Kept inactive while fields are set, so the rebind component starts with _tex and _key
        // already filled.
        go.SetActive(false);
        Text label = go.AddComponent<Text>();
        PlayerInputRebindInput rebind = go.AddComponent<PlayerInputRebindInput>();
        rebind._tex = label;
        rebind._key = InType.ButtonX;
        go.SetActive(true);
        EngineHost.Frame();
        // One frame after activation, the label shows ButtonX's default key, J.
        Assert.Equal("J", label.text);

        // A click starts listening: character input is disabled and the label shows "...".
        rebind.OnPointerDown(null);
        Assert.True(InputAi.disable);
        Assert.Equal("...", label.text);
        EngineHost.SetKey(KeyCode.U, true);
        // Two frames while U is held let it be seen; the label and the flag are only checked after
        // release.
        EngineHost.RunFrames(2);
        EngineHost.SetKey(KeyCode.U, false);
        Assert.Equal("U", label.text);
        Assert.False(InputAi.disable);
        // The hero now gets X_攻击 from U, so the new binding reaches live routing and not only the
        // label.
        Assert.Equal(IdleAnd("X_攻击"), Key(hero, KeyCode.U, true));
        Key(hero, KeyCode.U, false);

        // Escape cancels, and so does the wait running out.
        rebind.OnPointerDown(null);
        EngineHost.SetKey(KeyCode.Escape, true);
        EngineHost.RunFrames(2);
        EngineHost.SetKey(KeyCode.Escape, false);
        Assert.Equal("U", label.text);
        Assert.False(InputAi.disable);
        rebind.OnPointerDown(null);
        // After 4.9 s the wait is still open; by 5.1 s it has run out, keeping U and re-enabling
        // input.
        EngineHost.RunSeconds(4.9f);
        Assert.Equal("...", label.text);
        EngineHost.RunSeconds(0.2f);
        Assert.Equal("U", label.text);
        Assert.False(InputAi.disable);

        // Saved by the script event; the next input manager reads the binding back.
        TestWorld.Ai(new GameObject("save"), true, TestWorld.Group(1, TestWorld.Event("UAiInputSave")));
        EngineHost.Frame();
        Assert.Equal("U", new InputManage()._keyboardInput.ButtonX.GetFirstBinding(0).Control.Get(0).ToString());

        // Rest restores the defaults, and one frame later the still-active label shows J again.
        new GameObject("reset").AddComponent<ResetPlayerInputConfiguration>().Rest();
        EngineHost.Frame();
        Assert.Equal("J", label.text);
        Assert.Empty(TestWorld.Exceptions());
    }

    static GameObject UiPrefab(string name, System.Action<GameObject> build)
    {
        GameObject p = EngineHost.CreatePrefab(name);
        // Every prefab gets a RectTransform before build adds its parts, since the bars take them
        // as RectTransform resources.
        p.AddComponent<RectTransform>();
        build(p);
        return p;
    }

    /// <summary>The components of type T on the children of the panel a hint bar built.</summary>
    static List<T> Hints<T>(Component bar) where T : Component
    {
        var list = new List<T>();
        // The bar's panel is taken to be its last child, so a child added after the panel would be
        // read in its place.
        Transform panel = bar.transform.GetChild(bar.transform.childCount - 1);
        for (int i = 0; i != panel.childCount; i++)
        {
            T c = panel.GetChild(i).GetComponent<T>();
            // Children without T are skipped, leaving only that kind of hint, in child order.
            if (c != null) list.Add(c);
        }
        return list;
    }

    /// <summary>
    /// One shared sprite, so Assert.Same can check by reference that the pad hint shows
    /// JoystickUI's _x.
    /// </summary>
    static readonly Sprite x = Sprite.Create(null, new Rect(0, 0, 32, 32), Vector2.zero);

    /// <summary>A hint bar (ToolbarUI) for the attack button on screen; smart: a SmartText beside it.</summary>
    static ToolbarUI HintBar(out SmartText smart)
    {
        RectTransform panel = UiPrefab("panel", p => { }).GetComponent<RectTransform>();
        // Text and key prefabs each pair their hint component with the Text it fills; the pad
        // pairs JoystickUI with an Image.
        RectTransform text = UiPrefab("text", p => p.AddComponent<TextUI>()._text = p.AddComponent<Text>()).GetComponent<RectTransform>();
        RectTransform key = UiPrefab("key", p => p.AddComponent<KeyboardUI>()._text = p.AddComponent<Text>()).GetComponent<RectTransform>();
        RectTransform pad = UiPrefab("pad", p =>
        {
            JoystickUI j = p.AddComponent<JoystickUI>();
            j._icon = p.AddComponent<Image>();
            j._x = x;
        }).GetComponent<RectTransform>();

        GameObject go = new GameObject("toolbar");
        go.SetActive(false);
        ToolbarUI toolbar = go.AddComponent<ToolbarUI>();
        toolbar._panelRes = panel; toolbar._textRes = text; toolbar._keyRes = key; toolbar._joystickRes = pad;
        // Two bracketed parts: an input hint for Button X and the plain text 攻击, which become a
        // KeyboardUI or JoystickUI and a TextUI.
        toolbar._stringFormat = "[I|Button X][攻击]";
        go.SetActive(true);
        go = new GameObject("smart text");
        go.SetActive(false);
        smart = go.AddComponent<SmartText>();
        // The SmartText also gets the key prefab as its pad resource, so on a pad it still shows a
        // KeyboardUI, with X as its text.
        smart._panelRes = panel; smart._textRes = text; smart._keyRes = key; smart._joystickRes = key;
        smart._stringFormat = "[I|Button X][攻击]";
        go.SetActive(true);
        return toolbar;
    }

    [Fact]
    public void HintBarsShowKeyNamesOrPadIconsForTheLastUsedDevice()
    {
        SmartText smart;
        ToolbarUI toolbar = HintBar(out smart);
        EngineHost.Frame();
        // Before any pad use, the keyboard is the device shown: Button X appears as J.
        Assert.Equal("J", Hints<KeyboardUI>(toolbar)[0].text);
        Assert.Equal("攻击", Hints<TextUI>(toolbar)[0].text);
        Assert.Empty(Hints<JoystickUI>(toolbar));
        Assert.Equal("J", Hints<KeyboardUI>(smart)[0].text);

        // Pressing and releasing a pad button makes the pad the last used device.
        InControl.InputManager.ActiveDevice.SetControlValue(InputControlType.Action3, 1f);
        EngineHost.Frame();
        InControl.InputManager.ActiveDevice.SetControlValue(InputControlType.Action3, 0f);
        EngineHost.Frame();
        Assert.Same(x, Hints<JoystickUI>(toolbar)[0]._icon.sprite);
        Assert.Empty(Hints<KeyboardUI>(toolbar));
        Assert.Equal("X", Hints<KeyboardUI>(smart)[0].text);

        // Any key, here W, switches back; two frames pass before both bars show J again.
        EngineHost.SetKey(KeyCode.W, true);
        EngineHost.RunFrames(2);
        Assert.Equal("J", Hints<KeyboardUI>(toolbar)[0].text);
        Assert.Equal("J", Hints<KeyboardUI>(smart)[0].text);
        Assert.Empty(TestWorld.Exceptions());
    }

    [Fact]
    public void HighestLinkTakesItsCodesLowerLinksGetTheRestAndUninstallHandsBack()
    {
        StartInputAi();
        InputTestLog low = Hero("low", InputControlService.Level.Middle, AllCodes);
        // The high link asks only for X, X_Up and Back; every other code, including the idle pair,
        // is left to the lower link.
        int codes = (int)(InputControlService.InputCode.X | InputControlService.InputCode.X_Up | InputControlService.InputCode.Back);
        InputTestLog high = Hero("high", InputControlService.Level.High, codes, TestWorld.Event("UAiInputUninstall"));
        // The high log gets only X_攻击, not the idle pair, because its mask lacks those codes.
        Assert.Equal(new[] { "X_攻击" }, Key(high, KeyCode.J, true));
        // low.got was filled in the same step and holds only the idle pair, so X stayed with the
        // high link.
        Assert.Equal(Idle, low.got);
        Assert.Equal(new[] { "X_Up" }, Key(high, KeyCode.J, false));
        Assert.Equal(Idle, low.got);

        // Back reaches the high link, whose script uninstalls it: the lower link gets everything after.
        Assert.Equal(new[] { "Back" }, Key(high, KeyCode.Escape, true));
        // The release arrives at the low link as Back_Up, after the high script ran
        // UAiInputUninstall on Back.
        Assert.Equal(IdleAnd("Back_Up"), Key(low, KeyCode.Escape, false));
        Assert.Equal(IdleAnd("X_攻击"), Key(low, KeyCode.J, true));
        // high.got was cleared during this step and stays empty, so the uninstalled link gets
        // nothing.
        Assert.Empty(high.got);
    }

    [Fact]
    public void HeldDirectionPulsesAtOnceThenAfterHalfASecondThenEveryFifteenHundredths()
    {
        StartInputAi();
        // Only PulseRight is in the mask, so any log entry is a pulse.
        InputTestLog hero = Hero("hero", InputControlService.Level.High, (int)InputControlService.InputCode.PulseRight);
        var pulses = new List<float>();
        EngineHost.SetKey(KeyCode.D, true);
        // The expected pulses come at once, 0.5 s later, then every 0.15 s or so: roughly 0, 0.5,
        // 0.65 and 0.8 s, four in all.
        for (int i = 0; i != 45; i++)
        {
            hero.got.Clear();
            EngineHost.Frame();
            if (hero.got.Count != 0) pulses.Add(Time.realtimeSinceStartup);
        }
        Assert.Equal(4, pulses.Count);
        // Precision 1 compares at one decimal, so a gap of 0.52 still rounds to 0.5.
        Assert.Equal(0.5f, pulses[1] - pulses[0], 1);
        for (int i = 2; i != pulses.Count; i++) Assert.InRange(pulses[i] - pulses[i - 1], 0.14f, 0.17f);

        // Let go and press again: a pulse at once, then the half-second wait again.
        Key(hero, KeyCode.D, false);
        // A fresh press pulses in that same step.
        Assert.Equal(new[] { "PulseRight" }, Key(hero, KeyCode.D, true));
        hero.got.Clear();
        // Nothing in the 0.4 s after the press pulse; by 0.52 s exactly one more, so the
        // half-second wait restarted.
        EngineHost.RunSeconds(0.4f);
        Assert.Empty(hero.got);
        EngineHost.RunSeconds(0.12f);
        Assert.Single(hero.got);
    }
}
