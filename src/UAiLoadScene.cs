/*
 * Disables AI input and loads the scene named in parameter[0]. It either loads directly or creates
 * a LoadSceneGameObject that receives the name, an optional progress callback cloned from
 * parameter[2], and a minimum wait time from parameter[3]. The event never ends itself, because
 * both methods always return ReUpdateEnable.
 */
using UnityEngine;
using StaticAlgorithm;

public class UAiLoadScene : UnityAIEvent {
	public override UAiEventState FirstUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter) {
		string sceneName = (string)parameter[0];
		bool thread = (bool)parameter[1];
		GameObject callback = (GameObject)parameter[2];

		InputAi.disable = true;

		// The direct path re-enables input right after the LoadLevel call, while the threaded path
		// leaves input disabled.
		if(thread == false) {
			SceneManage.s_gamePush = false;
			InputControlService.Reset();
			Application.LoadLevel(sceneName);
			InputAi.disable = false;
		}
		else {
			UAiLoadSceneCallBack cb = null;
			if(callback != null) {
				cb = GameObject.Instantiate(callback).GetComponent<UAiLoadSceneCallBack>();
			}
			GameObject loadSceneObj = new GameObject("LoadSceneGameObject");
			LoadSceneGameObject loadScene = loadSceneObj.AddComponent<LoadSceneGameObject>();
			loadScene._progressCallBack = cb;
			loadScene._sceneName = sceneName;
			loadScene._minWaitTime = (float)parameter[3];
		}
		return UAiEventState.ReUpdateEnable;
	}

	public override UAiEventState ReUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime) {
		return UAiEventState.ReUpdateEnable;
	}
}
