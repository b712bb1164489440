/*
 * Binds two sliders to the saved music and sound volumes. Start loads the settings file or creates
 * defaults, Update pushes slider changes to AudioManager, and OnDisable writes the settings back
 * to the same path.
 */
using UnityEngine;
using UnityEngine.UI;
public class SZ设置 : MonoBehaviour
{

    public Slider _音乐;
    public Slider _音效;
    Setting.SettingData _settingData = null;
    // Use this for initialization
    void Start()
    {
        _settingData = SaveData.Load<Setting.SettingData>(GameDataSave.LocalSaveHeadPath() + "set");
        if (_settingData == null)
        {
            _settingData = Setting.CreateSettingData(true);
        }
        _音乐.value = _settingData.music;
        _音效.value = _settingData.sound;
    }

    // Update is called once per frame
    void Update()
    {
        if (_settingData != null)
        {
            // Acts only when a slider differs from the stored value, so AudioManager is not set
            // every frame.
            if (_settingData.music != _音乐.value || _settingData.sound != _音效.value)
            {
                _settingData.music = _音乐.value;
                _settingData.sound = _音效.value;

                AudioManager.soundVolume = _settingData.sound;
                AudioManager.musicVolume = _settingData.music;
            }
        }
    }
    void OnDisable()
    {
        // Changes reach AudioManager at once but are saved only when this panel is disabled.
        SaveData.Save(GameDataSave.LocalSaveHeadPath() + "set", _settingData);
    }
}
