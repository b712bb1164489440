/*
 * Message box showing the genius cards a hero unlock grants. On Start it takes the
 * GeniusHorizontal, falling back to the one on HeroGenius's current item, and copies its unlock
 * caption. It then fires a UnityAI event that matches the unlock type, hides every card slot in
 * every layout, and fills one layout from the card list.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UnlockGenius : MessageBoxUI
{

	[Serializable]
	public class UnitInfoCard{
		public RectTransform _plane;
		public Image icon;
		public Text _tex;
	}

	[Serializable]
	public class UnitInfo{
		public UnitInfoCard[] _card;
	}
	public Text _captex;
	public GeniusHorizontal _geniusHorizontal;
	public SelectMenuItem _selectMenuItem;

	public UnitInfo[] _unitInfos;

	void Start(){
		if (_geniusHorizontal == null) {
			_geniusHorizontal = HeroGenius.single.current.GetComponent<GeniusHorizontal>();
		}

		GeniusCard[] _geniusCards = _geniusHorizontal.GetGeniusCards ();
		_captex.text = _geniusHorizontal._unlockCap.text;
		//进行解锁显示，解锁的动画用UI编辑器进行
		if (_geniusHorizontal._geniusHorizontal.unlock._type == GameDataSave.UnlockType._开始) {
			GetComponent<UnityAI> ().Trigger (GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._解锁英雄__盖瓶显示, null);
		}else{
		if (_geniusHorizontal._geniusHorizontal.unlock._type == GameDataSave.UnlockType._水晶) {
			GetComponent<UnityAI> ().Trigger (GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._解锁英雄__水晶显示, null);
		}
		}
		for(int i = 0;i!=_unitInfos.Length;++i){
			for(int j = 0;j!=_unitInfos[i]._card.Length;++j){
				// Every slot in every layout is hidden first, so slots of layouts other than the
				// chosen one never stay visible.
				_unitInfos[i]._card[j]._plane.gameObject.SetActive(false);
			}
		}

		// The card layout is chosen by card count: with N cards layout N-1 is used, and with no
		// cards layout 0. Slots of the chosen layout beyond the number of cards stay hidden.
		int index = Mathf.Max (0, _geniusCards.Length-1);
		// Stops at whichever runs out first; if the layout has fewer slots than there are cards,
		// the extra cards are not shown.
		for (int i = 0; i!=_unitInfos[index]._card .Length && i < _geniusCards.Length; ++i) {
			_unitInfos[index]._card[i]._plane.gameObject.SetActive (true);
			_unitInfos[index]._card[i].icon.sprite = _geniusCards [i]._view.sprite;
			_unitInfos[index]._card[i]._tex.text = LocalString.GetStringForID(_geniusCards[i]._docLid);
		}
	}
}
