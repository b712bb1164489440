/*
 * Polls _血瓶(), the player's userData[4] or 0 without a player, and when it changes fires one of
 * two event triggers, nonzero or zero, and shows the number in _tex.
 */
using UnityEngine;

public class HerobotCtrl : MonoBehaviour {

	private int _lastHasBo;
	public TextMesh _tex;

	void Start () {
		UpdateEvent();
		_lastHasBo = _血瓶();
	}

	private void UpdateEvent(){
		int bo = _血瓶();
		if( bo != 0 )
			GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__满足);
		else
			GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__不足);
		if( _tex != null){
			_tex.text = bo.ToString();
		}
	}

	// Update is called once per frame
	void Update () {
		if( _lastHasBo != _血瓶() ){
			UpdateEvent();
			_lastHasBo = _血瓶();
		}
	}

	public int _血瓶(){
		if( CurrnetHero.s_player == null )
			return 0;
		return (int)CurrnetHero.s_player.userData[4];
	}
}
