/*
 * Exercises the options screen and the language layer. Setting loads the data saved under the key
 * built from LocalSaveHeadPath, shows it through ManuTextChange and ManuSlider controls, applies
 * some changes at once and the rest in SaveAndExit, then writes them back to the same key.
 * LocalString supplies the words from the current language table, and LocalText and LocalSmartText
 * redraw when the language changes. An input briefly locks a control, and RunSeconds moves time
 * past that lock.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The options menu, the language and localised text.</summary>
public class OptionsTests
{
    public OptionsTests() { TestWorld.Reset(); }

    static ManuTextChange Choice(string name)
    {
        GameObject go = new GameObject(name);
        ManuTextChange choice = go.AddComponent<ManuTextChange>();
        choice._text = go.AddComponent<Text>();
        return choice;
    }

    static ManuSlider Volume(string name)
    {
        GameObject go = new GameObject(name);
        ManuSlider slider = go.AddComponent<ManuSlider>();
        slider._slider = go.AddComponent<Slider>();
        return slider;
    }

    [Fact]
    public void SettingsMenuShowsTheSavedValuesAndSaveAndExitAppliesAndSavesTheChanges()
    {
        // SaveAndExit writes to this same key, so the load at the end reads what was saved.
        string key = GameDataSave.LocalSaveHeadPath() + "set";
        // Starts from the defaults of CreateSettingData(true) and changes only vibrate, screen and
        // music.
        Setting.SettingData saved = Setting.CreateSettingData(true);
        saved.vibrate = 1;
        saved.screen = "1920X1080";
        saved.music = 0.3f;
        SaveData.Save(key, saved);

        GameObject go = new GameObject("Setting");
        // The object stays inactive until every control is assigned, so Setting does not read its
        // fields early.
        go.SetActive(false);
        Setting setting = go.AddComponent<Setting>();
        setting._selectMenu = go.AddComponent<SelectMenu>();
        setting._fullScreen = Choice("full");
        setting._screen = Choice("screen");
        setting._vSync = Choice("vsync");
        setting._vibrate = Choice("vibrate");
        setting._quality = Choice("quality");
        setting._language = Choice("language");
        setting._music = Volume("music");
        setting._sound = Volume("sound");
        go.SetActive(true);
        EngineHost.Frame();

        // Start shows what was saved: the words come from the current language's table.
        Assert.Equal("简体中文", setting._language._text.text);
        // Vibrate 1 shows the table's word for id 3, the same word LocalText draws in the language
        // test.
        Assert.Equal("开", setting._vibrate._text.text);
        Assert.Equal("全屏", setting._fullScreen._text.text);
        Assert.Equal("1920X1080", setting._screen._text.text);
        Assert.Equal(0.3f, setting._music.value, 3);

        // Each control moves one step. Vibrate left turns it off, vSync right gives 1, full screen
        // right shows the word for id 2, screen left goes from 1920X1080 to 1600X900, language
        // right gives English, and music right goes from 0.3 to 0.4.
        setting._vibrate.Input(InputControlService.InputCode.Left);
        setting._vSync.Input(InputControlService.InputCode.Right);
        setting._fullScreen.Input(InputControlService.InputCode.Right);
        setting._screen.Input(InputControlService.InputCode.Left);
        setting._language.Input(InputControlService.InputCode.Right);
        setting._music.Input(InputControlService.InputCode.Right);
        // Sets quality by index directly; SaveAndExit applies it as quality level 2.
        setting._quality.currentIndex = 2;
        EngineHost.Frame();
        Assert.Equal("窗口", setting._fullScreen._text.text);
        // The music volume follows the slider on this frame, before any save.
        Assert.Equal(0.4f, AudioManager.musicVolume, 3);

        // Sets values opposite to the expected ones, so the asserts below prove that SaveAndExit
        // wrote them.
        QualitySettings.vSyncCount = 0;
        InputAi.JoystickVibrate = true;
        setting.SaveAndExit();
        Assert.Equal(1600, Screen.width);
        Assert.False(Screen.fullScreen);
        Assert.Equal(1, QualitySettings.vSyncCount);
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Assert.False(InputAi.JoystickVibrate);
        Assert.Equal("English", LocalString.GetLocal());
        Assert.True(PlayerPrefs.HasKey("keyboardInput2"));

        // What the next start of the game reads (Logo applying it is met in BootTests).
        Setting.SettingData next = SaveData.Load<Setting.SettingData>(key);
        Assert.Equal("English", next.language);
        Assert.Equal("1600X900", next.screen);
        Assert.False(next.fulscreen);
        Assert.Equal(1, next.vsync);
        Assert.Equal(0, next.vibrate);
        Assert.Equal(0.4f, next.music, 3);
        Assert.Empty(TestWorld.Exceptions());
    }

    [Fact]
    public void SwitchingLanguageRedrawsLocalTextAndLocalSmartText()
    {
        GameObject on = new GameObject("on");
        Text onText = on.AddComponent<Text>();
        on.SetActive(false);
        // _lsid is set while the object is inactive, so the first draw already uses it.
        on.AddComponent<LocalText>()._lsid = 3;
        on.SetActive(true);
        GameObject unknown = new GameObject("unknown");
        Text unknownText = unknown.AddComponent<Text>();
        unknownText.text = "old";
        unknown.SetActive(false);
        // An id that is not in the table draws an empty string, which replaces "old".
        unknown.AddComponent<LocalText>()._lsid = 999;
        unknown.SetActive(true);
        GameObject smart = new GameObject("smart");
        Text smartText = smart.AddComponent<Text>();
        smart.SetActive(false);
        LocalSmartText st = smart.AddComponent<LocalSmartText>();
        // Holds two [L|id] tags. ToUpper changes the English result and leaves the Chinese one as
        // it is.
        st._smartText = "[L|1] / [L|2]";
        st._convert = LocalSmartText.Convert.ToUpper;
        smart.SetActive(true);
        EngineHost.Frame();
        Assert.Equal("开", onText.text);
        Assert.Equal("全屏 / 窗口", smartText.text);
        Assert.Equal("", unknownText.text);

        LocalString.SetLocal("English");
        EngineHost.Frame();
        Assert.Equal("On", onText.text);
        Assert.Equal("FULL SCREEN / WINDOWED", smartText.text);

        // A name that isn't in the table keeps the language but still redraws.
        onText.text = "";
        LocalString.SetLocal("Klingon");
        EngineHost.Frame();
        Assert.Equal("English", LocalString.GetLocal());
        Assert.Equal("On", onText.text);
        Assert.Empty(TestWorld.Exceptions());
    }

    [Fact]
    public void StringTablesReadTabRowsWithEscapedLineBreaksAndFormatTags()
    {
        // The shipped form: tab-separated, CRLF line ends, "\n" written as backslash n, short rows.
        EngineHost.RegisterResource("Characters/string_en",
            new TextAsset("ID\tText\r\n1\tFull Screen\r\n7\tLine one\\nLine two\r\n8\r\n"));
        LocalString.SetLocal("English");
        // The doubled backslash in the source puts a literal backslash-n into the file, and
        // GetStringForID turns it into a line break. Row 8 has no text column and reads as empty.
        Assert.Equal("Line one\nLine two", LocalString.GetStringForID(7));
        Assert.Equal("", LocalString.GetStringForID(8));

        // [L|id] and [M|id] insert a table string, and a backslash-n in the format text also
        // becomes a line break. The three-part bracket [y|z|w] keeps its text without the
        // brackets, [Q|1] gives an empty result, and an unclosed bracket empties the whole result.
        Assert.Equal("Go: Full Screen!", LocalString.LocalStringFormat("Go: [L|1]!"));
        Assert.Equal("a\nb Line one\nLine two", LocalString.LocalStringFormat("a\\nb [M|7]"));
        Assert.Equal("x y|z|w", LocalString.LocalStringFormat("x [y|z|w]"));
        Assert.Equal("", LocalString.LocalStringFormat("[Q|1]"));
        Assert.Equal("", LocalString.LocalStringFormat("kept? [L|1"));
    }

    [Fact]
    public void SlidersClampAtTheEndsAndChoicesWrapAroundAfterTheInputLock()
    {
        ManuSlider volume = Volume("volume");
        volume.value = 0.95f;
        // 0.95 plus the 0.1 step is clamped to 1.
        volume.Input(InputControlService.InputCode.Right);
        Assert.Equal(1f, volume.value);
        // This Left is ignored because it falls inside the lock that the previous input set.
        volume.Input(InputControlService.InputCode.Left);
        Assert.Equal(1f, volume.value);
        EngineHost.RunSeconds(0.2f);
        volume.value = 0.05f;
        // 0.05 minus 0.1 is clamped to 0.
        volume.Input(InputControlService.InputCode.Left);
        Assert.Equal(0f, volume.value);

        ManuTextChange choice = Choice("choice");
        choice.textList = new[] { "a", "b", "c" };
        // Left from index 0 wraps round to the last entry, index 2.
        choice.Input(InputControlService.InputCode.Left);
        Assert.Equal("c", choice._text.text);
        EngineHost.RunSeconds(0.2f);
        choice.Input(InputControlService.InputCode.Right);
        Assert.Equal(0, choice.currentIndex);
        Assert.Equal("a", choice._text.text);
    }
}
