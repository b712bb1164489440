using UnityEngine;

public class 伤血跟踪 : MonoBehaviour {
    int _playerHp;
    UnityAI _player;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	    // The player may not exist yet, so it is looked up each frame until found.
	    if(_player == null)
        {
            _player = GetComponent<UnityAI>().sceneNodeManage.scenePlayer;
            if(_player != null)
            {
                _playerHp = _player.unityAiAcetes.unityAI.HP;
            }
        }

        if (_player != null)
        {
            // The baseline HP is refreshed after each change, so the event fires once per
            // change.
            if (_playerHp != _player.unityAiAcetes.unityAI.HP)
            {
                _playerHp = _player.unityAiAcetes.unityAI.HP;
                GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__扣血);
            }
        }
    }
}
