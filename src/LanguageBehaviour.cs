using UnityEngine;

public class LanguageBehaviour : MonoBehaviour {

	private int _lastLang;

	// Use this for initialization
	void Start () {
		// Baseline taken at start so the update event fires only when the language actually
		// changes later.
		_lastLang = LocalString.currLanguagesHash;
	}
	
	// Update is called once per frame
	void Update () {
		if(_lastLang != LocalString.currLanguagesHash){
			_lastLang = LocalString.currLanguagesHash;
			GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__更新);
		}
	}

	public string GetCurrentLanguage(){
		return LocalString.GetCurrentlanguages();
	}
}
