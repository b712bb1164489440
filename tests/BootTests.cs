/*
 * Exercises start-up and scene flow against the engine host. A Logo object stepped one frame saves
 * default settings on a first start and applies saved ones on the next, and GameStart instantiates
 * its listed prefabs and removes the clones again. Scripted events load a scene at once, load one
 * asynchronously behind a progress bar, or preload one and open it later, and another event
 * requests quit. Assertions read back player prefs, audio volume, screen width, the loaded scene
 * and the input lock.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Boot, scene changes and quitting.</summary>
public class BootTests
{
    /// <summary>
    /// xUnit creates a fresh instance for each test, so the world reset runs before every test.
    /// </summary>
    public BootTests() { TestWorld.Reset(); }

    static void StartLogo()
    {
        new GameObject("Logo").AddComponent<Logo>();
        // One frame is stepped so Logo's start-up work has run before the caller asserts.
        EngineHost.Frame();
    }

    [Fact]
    public void FirstStartSavesDefaultSettingsAndTheNextStartReadsThemBack()
    {
        string key = GameDataSave.LocalSaveHeadPath() + "set";
        Assert.False(PlayerPrefs.HasKey(key));
        StartLogo();
        Assert.True(SaveData.HasKey(key));
        Setting.SettingData saved = SaveData.Load<Setting.SettingData>(key);
        Assert.Equal("简体中文", saved.language);
        Assert.Equal("1280X720", saved.screen);
        Assert.Equal(0.7f, AudioManager.musicVolume);
        Assert.NotNull(GameObject.Find("MainEvent"));

        // The next start, with a setting changed in the saved file, applies what it reads.
        saved.music = 0.25f;
        saved.screen = "1920X1080";
        saved.language = "English";
        SaveData.Save(key, saved);
        // The reset wipes the world, and restoring the prefs path afterwards points the second
        // start at the same saved file, so it reads the edited values instead of writing defaults.
        string prefs = EngineHost.playerPrefsPath;
        TestWorld.Reset();
        EngineHost.playerPrefsPath = prefs;
        StartLogo();
        Assert.Equal(0.25f, AudioManager.musicVolume);
        // The saved "1920X1080" screen string comes back as a width of 1920.
        Assert.Equal(1920, Screen.width);
        Assert.Equal("English", LocalString.GetLocal());
    }

    [Fact]
    public void GameStartWarmsEachPrefabUpAndDropsIt()
    {
        GameObject warm = EngineHost.CreatePrefab("warm");
        warm.AddComponent<TestCode>();
        GameObject go = new GameObject("GameStart");
        // Kept inactive while _loadObjects is assigned, so the array and its null entry are in
        // place before the component wakes on activation.
        go.SetActive(false);
        go.AddComponent<GameStart>()._loadObjects = new[] { warm, null };
        go.SetActive(true);
        EngineHost.Frame();
        // No clone remains and no exception was logged, so the warmed prefab was dropped and the
        // null entry passed over.
        Assert.Null(GameObject.Find("warm(Clone)"));
        Assert.Empty(TestWorld.Exceptions());
    }

    [Fact]
    public void LoadSceneEventSwitchesTheSceneAndExitQuits()
    {
        bool built = false;
        EngineHost.RegisterScene("Fightload", () => built = true);
        GameObject kept = new GameObject("kept");
        Object.DontDestroyOnLoad(kept);
        GameObject dropped = new GameObject("dropped");
        // Same event shape as the async test: scene name, async flag, progress prefab and minimum
        // wait; here it is synchronous with no bar.
        TestWorld.Ai(new GameObject("menu"), true, TestWorld.Group(1, TestWorld.Event("UAiLoadScene", "Fightload", false, null, 0f)));
        EngineHost.RunFrames(2);
        Assert.True(built);
        Assert.Equal("Fightload", EngineHost.loadedScene);
        // kept survives through DontDestroyOnLoad and dropped is destroyed; Unity's == null is
        // true for destroyed objects.
        Assert.True(kept != null);
        Assert.True(dropped == null);
        Assert.False(InputAi.disable);

        TestWorld.Ai(new GameObject("quit"), true, TestWorld.Group(1, TestWorld.Event("UAiExitGame")));
        EngineHost.Frame();
        Assert.True(EngineHost.quitRequested);
    }

    [Fact]
    public void AsyncLoadShowsProgressHoldsAtNinetyForTheMinimumWaitThenSwitches()
    {
        EngineHost.RegisterScene("map", () => { });
        GameObject bar = EngineHost.CreatePrefab("progress");
        Slider prefabSlider = bar.AddComponent<Slider>();
        bar.AddComponent<LoadingProgress>()._slider = prefabSlider;
        TestWorld.Ai(new GameObject("menu"), true, TestWorld.Group(1, TestWorld.Event("UAiLoadScene", "map", true, bar, 6f)));
        EngineHost.Frame();
        Slider slider = GameObject.Find("progress(Clone)").GetComponent<Slider>();
        Assert.True(InputAi.disable);

        // With a 6 s minimum wait: at 2 s the bar is partway, at 5 s it holds at 0.9 with the
        // scene unchanged, and at 6.5 s the scene has switched, the bar reads 1 and input is
        // released.
        EngineHost.RunSeconds(2f);
        float early = slider.value;
        Assert.InRange(early, 0.0001f, 0.89f);
        EngineHost.RunSeconds(3f);
        Assert.Equal(0.9f, slider.value, 3);
        Assert.NotEqual("map", EngineHost.loadedScene);

        EngineHost.RunSeconds(1.5f);
        Assert.Equal("map", EngineHost.loadedScene);
        Assert.Equal(1f, slider.value);
        Assert.False(InputAi.disable);
    }

    [Fact]
    public void PreloadedSceneWaitsForTheOpenEventThenSwitches()
    {
        EngineHost.RegisterScene("trialRoom", () => { });
        UnityAI ai = TestWorld.Ai(new GameObject("menu"), true,
            TestWorld.Group(1, TestWorld.Event("UAiPrefabSceneLoad", "trialRoom", true), TestWorld.Event("UnityAiNop")),
            TestWorld.OnTrigger(2, ThreadDefine.TriggerSelect._事件触发__更新, TestWorld.Event("UAiPrefabSceneOpen")));
        // Ten frames pass with the scene preloaded but not opened, and the load alone does not
        // switch.
        EngineHost.RunFrames(10);
        Assert.NotEqual("trialRoom", EngineHost.loadedScene);
        Assert.True(ai != null);

        ai.Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__更新);
        EngineHost.Frame();
        Assert.Equal("trialRoom", EngineHost.loadedScene);
        // The static async handle is cleared once the scene opens.
        Assert.Null(UAiPrefabSceneLoad.s_async);
    }
}
