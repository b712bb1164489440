/*
 * Drives a SelectMenu and the message box through the test world. Menu items carry small AIs whose
 * userData slots count focus and click triggers. Key presses on the host reach the menu through
 * InputAi and the menu AI's installed input. Each test builds objects inactive, sets their fields,
 * activates them and steps frames before it reads the counters back with Count.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TestWorld;
using TS = ThreadDefine.TriggerSelect;
using Code = InputControlService.InputCode;

/// <summary>Menus moved by input, and the confirm/cancel dialog.</summary>
public class MenuTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so Reset runs before every test and no objects
    /// or counters carry over.
    /// </summary>
    public MenuTests() { Reset(); }

    /// <summary>
    /// Builds a UAiUserData event with value 1 and the operation DataList.VAROP._累加; the asserts
    /// show that each firing raises the named slot by one.
    /// </summary>
    static UnityAIEventData Add(int slot) { return Event("UAiUserData", slot, 1, (int)DataList.VAROP._累加); }

    /// <summary>A menu entry whose AI counts focus enter (slot 0), leave (1) and click (2) (SaveWorld in SaveTests.cs).</summary>
    static SelectMenuItem Item(string name, float x, float y)
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0);
        SaveWorld.Listen(go, TS._选择菜单__焦点进入, TS._选择菜单__焦点离开, TS._选择菜单__点击);
        return go.AddComponent<SelectMenuItem>();
    }
    /// <summary>
    /// Works on an item, reading the AI that Listen attached, and on the menu's own AI alike; the
    /// slot must hold a value that casts to int.
    /// </summary>
    static int Count(Component item, int slot) { return (int)item.GetComponent<UnityAI>().userData[slot]; }

    static void Press(KeyCode key)
    {
        // Holds the key down for one frame and up for one frame, so the next Press starts from a
        // released key.
        EngineHost.SetKey(key, true);
        EngineHost.Frame();
        EngineHost.SetKey(key, false);
        EngineHost.Frame();
    }

    /// <summary>
    /// Keys reach the menu's AI, which hands them to its SelectMenu: the focus goes along the links
    /// past skipped entries, not onto blocked ones, with leave/enter/switch events; A clicks.
    /// </summary>
    [Fact]
    public void KeysMoveTheFocusPastSkippedEntriesAndAClicks()
    {
        // Reads the host keys. The asserts show that D, S, A, W and K move right, down, left and
        // up, and press A.
        Ai<InputAi>(new GameObject("InputAi"), true);
        SelectMenuItem a = Item("a", 0, 0), blocked = Item("b", 1, 0), skipped = Item("c", 0, -1), d = Item("d", 0, -2), e = Item("e", 1, -2);
        blocked._禁止选择 = true;
        skipped._跳过 = true;
        // Only the links set here exist: blocked has none, skipped sits between a and d, and e
        // links back only to d.
        a._right = blocked;
        a._down = skipped;
        skipped._down = d;
        d._up = skipped;
        skipped._up = a;
        d._right = e;
        e._left = d;

        GameObject go = new GameObject("menu");
        // The object stays inactive while the fields are assigned, so SelectMenu does not start
        // before _root and _focus are set.
        go.SetActive(false);
        SelectMenu menu = go.AddComponent<SelectMenu>();
        menu._root = a;
        menu._focus = new GameObject("frame").transform;
        menu._responseInput = true;
        // Group 1 installs the five codes at High level. Triggers 2 to 6 hand each code to the
        // menu, and 7 and 8 count focus switches in slot 0 and clicks in slot 1.
        UnityAI ai = Ai(go, true,
            Group(1, Event("UAiInputInstall", (int)(Code.Up | Code.Down | Code.Left | Code.Right | Code.A), (int)InputControlService.Level.High)),
            OnTrigger(2, TS._输入__上, Event("UAiMonoBehaviourInput", (int)Code.Up)),
            OnTrigger(3, TS._输入__下, Event("UAiMonoBehaviourInput", (int)Code.Down)),
            OnTrigger(4, TS._输入__左, Event("UAiMonoBehaviourInput", (int)Code.Left)),
            OnTrigger(5, TS._输入__右, Event("UAiMonoBehaviourInput", (int)Code.Right)),
            OnTrigger(6, TS._输入__A_跳, Event("UAiMonoBehaviourInput", (int)Code.A)),
            OnTrigger(7, TS._选择菜单__焦点切换, Add(0)),
            OnTrigger(8, TS._选择菜单__点击, Add(1)));
        ai._unityAiLinkData._userData = Params(0, 0);
        go.SetActive(true);
        EngineHost.Frame();
        // The first frame gives the root its focus, so the enter counter of a reads 1.
        Assert.Equal(1, Count(a, 0));

        // Right from a leads to blocked, so the focus stays on a and a gets no leave event.
        Press(KeyCode.D);
        Assert.Same(a, menu.current);
        Assert.Equal(0, Count(a, 1));
        // Down from a lands on skipped, which is passed over to its own down link, d. Skipped
        // never gets an enter, and the menu counts one switch.
        Press(KeyCode.S);
        Assert.Same(d, menu.current);
        Assert.Equal(d.transform.position, menu._focus.position);
        Assert.Equal(1, Count(a, 1));
        Assert.Equal(1, Count(d, 0));
        Assert.Equal(0, Count(skipped, 0));
        Assert.Equal(1, Count(ai, 0));
        // Right to e and left back to d make two more switches, three in all. They also give d a
        // second enter and e one leave.
        Press(KeyCode.D);
        Press(KeyCode.A);
        Assert.Same(d, menu.current);
        Assert.Equal(2, Count(d, 0));
        Assert.Equal(1, Count(e, 1));

        Press(KeyCode.K);
        Assert.Equal(1, Count(ai, 1));
        Assert.Equal(1, Count(d, 2));
        // Up from d passes through skipped to a; this is the fourth switch.
        Press(KeyCode.W);
        Assert.Same(a, menu.current);
        Assert.Equal(2, Count(a, 0));
        Assert.Equal(4, Count(ai, 0));
        Assert.Empty(Exceptions());
    }

    /// <summary>
    /// UAiMessageBox opens the box with its localised title and text; OK and Cancel go back to the
    /// AI that opened it as window-message triggers, and nothing goes while input is disabled.
    /// </summary>
    [Fact]
    public void MessageBoxSendsOkOrCancelBackToTheAiThatOpenedIt()
    {
        // Registers a box prefab whose two Text children become the title and info fields that the
        // box fills.
        Prefab("ui/MessageBox", p =>
        {
            MessageBoxUI ui = p.AddComponent<MessageBoxUI>();
            GameObject title = new GameObject("title");
            title.transform.SetParent(p.transform);
            ui._title = title.AddComponent<Text>();
            GameObject info = new GameObject("info");
            info.transform.SetParent(p.transform);
            ui._info = info.AddComponent<Text>();
        });
        // Opens the box with string ids 1 and 2 for the title and the text; the default table
        // shows them as the strings asserted below.
        UnityAI shop = Ai(new GameObject("shop"), true,
            Group(1, Event("UAiMessageBox", 0, null, 1, 2, null), Event("UnityAiNop")),
            OnTrigger(2, TS._窗口消息__确认, Add(0)),
            OnTrigger(3, TS._窗口消息__取消, Add(1)));
        shop.userData[0] = Unit(0);
        shop.userData[1] = Unit(0);
        EngineHost.Frame();
        // Instantiate gives the copy the (Clone) suffix.
        MessageBoxUI box = GameObject.Find("MessageBox(Clone)").GetComponent<MessageBoxUI>();
        Assert.Equal("全屏", box._title.text);
        Assert.Equal("窗口", box._info.text);

        box.OkSendToAi();
        Assert.Equal(1, Count(shop, 0));
        // While input is disabled, Cancel sends nothing, so slot 1 stays 0.
        box.SetDisableInput(true);
        box.CancelSendToAi();
        Assert.Equal(0, Count(shop, 1));
        box.SetDisableInput(false);
        box.CancelSendToAi();
        Assert.Equal(1, Count(shop, 1));
        Assert.Equal(1, Count(shop, 0));
    }
}
