using UnityEngine;
using UnityEngine.UI;
using ExternDefine;

/// <summary>
/// Shows the remaining gift count, and only writes the text when the count changes.
/// </summary>
public class TreasureBoxUI : MonoBehaviour {

	public Text _tbox;

	/// <summary>
	/// Starts at -1 so the first frame always writes the text.
	/// </summary>
	private int _lastTbox = -1;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(_lastTbox!= GameDataSave.currPlayerData._gift){
			_lastTbox = GameDataSave.currPlayerData._gift;
			_tbox.text = GameDataSave.currPlayerData._gift.ToString();
		}
	}
}
