/*
 * Loads the saved SettingData from the "set" file under the local save path, or builds defaults
 * when nothing loads, and copies each value into a menu widget. While the menu is open, Update
 * pushes the two sliders into AudioManager so volume changes are heard at once. SaveAndExit reads
 * every widget back into the same SettingData, saves the input bindings, applies everything
 * through the static Apply and writes the file. Start must have run before SaveAndExit, since both
 * work on _settingData.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Settings menu: loads saved choices into the menu widgets on Start, and on SaveAndExit writes
/// them back, applies them and saves them under the "set" file that Logo applies at boot.
/// </summary>
public class Setting : MonoBehaviourInput
{
    public ManuTextChange _fullScreen;
    public ManuTextChange _screen;
    public SelectMenu _selectMenu;
    public ManuTextChange _vSync;
    public ManuTextChange _vibrate;
    public ManuTextChange _quality;
    public ManuTextChange _language;
    public ManuSlider _music;
    public ManuSlider _sound;

    private SettingData _settingData;

    /// <summary>
    /// Serialized by SaveData. screen is a "WidthXHeight" string matched against
    /// Screen.resolutions, vsync and vibrate are written back as 0 or 1, and quality is a
    /// QualitySettings level index.
    /// </summary>
    [Serializable]
    public class SettingData
    {
        public bool fulscreen;
        public string screen;
        public int vsync;
        public int vibrate = 0;
        public int quality;
        public float music;
        public float sound;
        public string language;
        public string steamLang;
    }

    public static SettingData CreateSettingData(bool steamLanguageCheck)
    {
        // Defaults used when no save loads: fullscreen, 1280X720, both volumes 0.7, vsync and
        // quality 0, vibrate 0 from its field initializer, and a fixed language name.
        SettingData settingData = new SettingData();
        Debug.Log("lang start:" + Time.realtimeSinceStartup.ToString());
        settingData.language = "简体中文";
        Debug.Log("lang end:" + Time.realtimeSinceStartup.ToString());
        
        settingData.fulscreen = true;
        settingData.screen = "1280X720";
        settingData.music = 0.7f;
        settingData.sound = 0.7f;
        settingData.vsync = 0;
        settingData.quality = 0;

        return settingData;
    }
    void Start()
    {
        _settingData = SaveData.Load<SettingData>(GameDataSave.LocalSaveHeadPath() + "set");
        // A null load, such as a first run with no file, falls back to the defaults.
        if (_settingData == null)
        {
            _settingData = CreateSettingData(true);
        }

        FullScreenInit();
        ScreenInit();
        VSyncInit();
        VibrateInit();
        GraphicsQualityInit();
        LanguageInit();
        MusicInit();
        SoundInit();
    }
    void FullScreenInit()
    {
        string stringFull = LocalString.GetStringForID(1);
        string stringFullName = LocalString.GetStringForID(2);
        string[] stringList = new string[2] { stringFull, stringFullName };
        _fullScreen.textList = stringList;
        // Index 0 shows string 1 and stands for fullscreen; SaveAndExit maps index 0 back to true.
        if (_settingData.fulscreen == true) _fullScreen.currentIndex = 0;
        else _fullScreen.currentIndex = 1;
    }

    void ScreenInit()
    {
        List<string> screenNameList = new List<string>();
        for (int i = 0; i != Screen.resolutions.Length; i++)
        {
            // Names use the same "WidthXHeight" form as SettingData.screen and Apply, so plain
            // string equality links the three.
            string screenName = Screen.resolutions[i].width.ToString() + "X" + Screen.resolutions[i].height.ToString();
            screenNameList.Add(screenName);
        }
        _screen.textList = screenNameList.ToArray();
        int index = FineResolutionsIndex(_settingData.screen);
        _screen.currentIndex = index;
    }

    /// <summary>
    /// Returns the list index of the argument, else of the saved screen, else the last resolution.
    /// A saved "1280X720" missing from this display yields Screen.resolutions.Length - 1, and an
    /// empty list yields -1. It also rebuilds _screen.textList.
    /// </summary>
    int FineResolutionsIndex(string screen)
    {
        List<string> screenNameList = new List<string>();
        for (int i = 0; i != Screen.resolutions.Length; i++)
        {
            string screenName = Screen.resolutions[i].width.ToString() + "X" + Screen.resolutions[i].height.ToString();
            screenNameList.Add(screenName);
        }
        _screen.textList = screenNameList.ToArray();


        for (int i = 0; i != screenNameList.Count; i++)
        {
            if (screenNameList[i].Equals(screen))
            {
                return i;
            }
        }
        for (int i = 0; i != screenNameList.Count; i++)
        {
            if (screenNameList[i].Equals(_settingData.screen))
            {
                return i;
            }
        }

        return Screen.resolutions.Length - 1;
    }
    void VSyncInit()
    {
        string stringClose = LocalString.GetStringForID(4);
        string stringOpen = LocalString.GetStringForID(3);
        string[] stringList = new string[2] { stringClose, stringOpen };
        _vSync.textList = stringList;
        // Index 0 shows string 4 and means vsync 0; any nonzero saved value selects index 1, which
        // SaveAndExit writes back as 1.
        if (_settingData.vsync == 0) _vSync.currentIndex = 0;
        else _vSync.currentIndex = 1;
    }
    void VibrateInit()
    {
        string stringClose = LocalString.GetStringForID(4);
        string stringOpen = LocalString.GetStringForID(3);
        string[] stringList = new string[2] { stringClose, stringOpen };
        _vibrate.textList = stringList;
        if (_settingData.vibrate == 0) _vibrate.currentIndex = 0;
        else _vibrate.currentIndex = 1;
    }
    void GraphicsQualityInit()
    {
        // The saved level is the widget index, and SaveAndExit stores the index as the level, so
        // both are the same number in each direction.
        _quality.currentIndex = _settingData.quality;
    }
    void LanguageInit()
    {
        string[] languageText = LocalString.GetLanguages();
        _language.textList = languageText;
        int index = 0;
        // Languages are matched by display name; with no match, index 0 is selected.
        for (int i = 0; i != languageText.Length; i++)
        {
            if (languageText[i].Equals(_settingData.language))
            {
                index = i;
                break;
            }
        }
        _language.currentIndex = index;
    }
    void MusicInit()
    {
        _music.value = _settingData.music;
    }
    void SoundInit()
    {
        _sound.value = _settingData.sound;
    }
    void Update()
    {
        // Runs every frame so slider moves are audible at once; the values reach the file only
        // through SaveAndExit.
        AudioManager.musicVolume = _music.value;
        AudioManager.soundVolume = _sound.value;
    }

    public void SaveAndExit()
    {
        if (_fullScreen.currentIndex == 0) _settingData.fulscreen = true;
        else _settingData.fulscreen = false;

        // Stores the displayed name, not the index, so the choice still matches if the resolution
        // list order differs next time.
        _settingData.screen = _screen.textList[_screen.currentIndex];
        if (_vSync.currentIndex == 0) _settingData.vsync = 0;
        else _settingData.vsync = 1;

        if (_vibrate.currentIndex == 0) _settingData.vibrate = 0;
        else _settingData.vibrate = 1;


        _settingData.music = _music.value;
        _settingData.sound = _sound.value;

        _settingData.quality = _quality.currentIndex;

        _settingData.language = (_language.textList[_language.currentIndex]);

        // Input bindings are saved here as well, so leaving through SaveAndExit keeps rebinds too.
        PlayerInput.InputManage.Save();

        Apply(_settingData);

        SaveData.Save<SettingData>(GameDataSave.LocalSaveHeadPath() + "set", _settingData);
    }
    /// <summary>
    /// Static so it runs without a menu instance. A saved name not found in Screen.resolutions
    /// leaves resolution and fullscreen mode unchanged, while volumes, quality, vsync, vibration
    /// and language are still applied.
    /// </summary>
    public static void Apply(SettingData settingData)
    {
        List<string> screenNameList = new List<string>();
        for (int i = 0; i != Screen.resolutions.Length; i++)
        {
            string screenName = Screen.resolutions[i].width.ToString() + "X" + Screen.resolutions[i].height.ToString();
            screenNameList.Add(screenName);
        }
        for (int i = 0; i != screenNameList.Count; i++)
        {
            if (screenNameList[i].Equals(settingData.screen))
            {
                Screen.SetResolution(Screen.resolutions[i].width, Screen.resolutions[i].height, settingData.fulscreen);
                break;
            }
        }

        AudioManager.soundVolume = settingData.sound;
        AudioManager.musicVolume = settingData.music;

        QualitySettings.SetQualityLevel(settingData.quality);

        QualitySettings.vSyncCount = settingData.vsync;

        InputAi.JoystickVibrate = settingData.vibrate != 0;
        LocalString.SetLocal(settingData.language);
    }
    /// <summary>
    /// Menu navigation input goes to the SelectMenu unchanged.
    /// </summary>
    public override void Input(InputControlService.InputCode inputCode)
    {
        _selectMenu.PushInput(inputCode);
    }
}
