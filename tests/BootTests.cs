using UnityEngine;
using Xunit;

/// <summary>Job 1 (boot) and job 2 (scene changes, quitting).</summary>
public class BootTests
{
    public BootTests() { TestWorld.Reset(); }

    static void StartLogo()
    {
        new GameObject("Logo").AddComponent<Logo>();
        EngineHost.Frame();
    }

    [Fact]
    public void FirstStartSavesDefaultSettingsAndTheNextStartReadsThemBack()
    {
        string key = GameDataSave.LocalSaveHeadPath() + "set";
        Assert.False(PlayerPrefs.HasKey(key));
        StartLogo();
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
        string prefs = EngineHost.playerPrefsPath;
        EngineHost.Reset();
        EngineHost.playerPrefsPath = prefs;
        TestWorld.Prefab("font/LocalLanguageFont", p => p.AddComponent<LocalLanguageFont>()._buildFonts = new LocalLanguageFont.BuildFont[0]);
        StartLogo();
        Assert.Equal(0.25f, AudioManager.musicVolume);
        Assert.Equal(1920, Screen.width);
        Assert.Equal("English", LocalString.GetLocal());
    }

    [Fact]
    public void GameStartWarmsEachPrefabUpAndDropsIt()
    {
        GameObject warm = EngineHost.CreatePrefab("warm");
        warm.AddComponent<TestCode>();
        GameObject go = new GameObject("GameStart");
        go.SetActive(false);
        go.AddComponent<GameStart>()._loadObjects = new[] { warm, null };
        go.SetActive(true);
        EngineHost.Frame();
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
        TestWorld.Ai(new GameObject("menu"), true, TestWorld.Group(1, TestWorld.Event("UAiLoadScene", "Fightload", false, null, 0f)));
        EngineHost.RunFrames(2);
        Assert.True(built);
        Assert.Equal("Fightload", EngineHost.loadedScene);
        Assert.True(kept != null);
        Assert.True(dropped == null);
        Assert.False(InputAi.disable);

        TestWorld.Ai(new GameObject("quit"), true, TestWorld.Group(1, TestWorld.Event("UAiExitGame")));
        EngineHost.Frame();
        Assert.True(EngineHost.quitRequested);
    }
}
