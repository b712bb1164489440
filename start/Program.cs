using System;
using UnityEngine;

/// <summary>
/// The start: plays the Unity player's part for the game's first scenes. The boot scene holds
/// Logo (platform SDK, saved settings), the loading scene GameStart; then frames run until the
/// game quits or the frame count given as the first argument (default 120) is reached.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        int frames = args.Length > 0 ? int.Parse(args[0]) : 120;
        // Prefabs are engine assets that don't ship here: the ones the first scenes load are built
        // in their plainest form.
        GameObject fonts = EngineHost.CreatePrefab("LocalLanguageFont");
        fonts.AddComponent<LocalLanguageFont>()._buildFonts = new LocalLanguageFont.BuildFont[0];
        EngineHost.RegisterResource("font/LocalLanguageFont", fonts);
        EngineHost.RegisterScene("Logo", () => new GameObject("Logo").AddComponent<Logo>());
        EngineHost.RegisterScene("GameStart", () =>
        {
            GameObject go = new GameObject("GameStart");
            go.SetActive(false);
            go.AddComponent<GameStart>()._loadObjects = new GameObject[0];
            go.SetActive(true);
        });

        string key = GameDataSave.LocalSaveHeadPath() + "set";
        Console.WriteLine(PlayerPrefs.HasKey(key)
            ? "Saved settings found in " + EngineHost.playerPrefsPath + ": reading them back."
            : "No saved settings in " + EngineHost.playerPrefsPath + ": creating the defaults.");
        Application.LoadLevel("Logo");
        EngineHost.Frame();
        Console.WriteLine("Settings applied: language " + LocalString.GetLocal()
            + ", screen " + Screen.width + "X" + Screen.height + (Screen.fullScreen ? " fullscreen" : " windowed")
            + ", music " + AudioManager.musicVolume + ", sound " + AudioManager.soundVolume
            + ", vsync " + QualitySettings.vSyncCount + ", vibrate " + InputAi.JoystickVibrate);
        Console.WriteLine("Saved under \"" + key + "\": " + PlayerPrefs.HasKey(key));

        Application.LoadLevel("GameStart");
        for (int i = 0; i < frames && !EngineHost.quitRequested; i++)
        {
            EngineHost.Frame();
        }
        Console.WriteLine("Ran " + Time.frameCount + " frames, scene " + EngineHost.loadedScene + ".");
        Application.Quit();
        return 0;
    }
}
