/*
 * Starts the SDK on wake. On start it loads the settings saved under the local save path, creates
 * and saves defaults when none load, and applies them.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

	public class Logo : MonoBehaviour
	{
		private void Awake()
		{
			SdkApi.Single.Init();
		}

		private void Start()
		{
			Setting.SettingData settingData = SaveData.Load<Setting.SettingData>(GameDataSave.LocalSaveHeadPath() + "set");
			bool saveState = false;
			if (settingData == null)
			{
				settingData = Setting.CreateSettingData(true);
				saveState = true;
			}
			if (saveState)
			{
				SaveData.Save<Setting.SettingData>(GameDataSave.LocalSaveHeadPath() + "set", settingData);
			}
			Setting.Apply(settingData);
		}

		private void Update()
		{
		}
	}
