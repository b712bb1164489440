/*
 * Shows the player's current and maximum vitality in a Text, rewriting only when either value
 * changes. Start calls Update so the text is set before the first frame.
 */
using UnityEngine;
using UnityEngine.UI ;
public class TopVit : MonoBehaviour {
	public Text _vitText ;
	
	private int _lastVIT = -1;
	private int _lastMIT = -1;
	
	// Use this for initialization
	void Start () {
		Update();
	}
	
	// Update is called once per frame
	void Update () {
		if (_lastVIT != GameDataSave.currPlayerData._VIT || GameDataSave.currPlayerData._MVIT != _lastMIT) {
			_lastVIT = GameDataSave.currPlayerData._VIT;
			_lastMIT = GameDataSave.currPlayerData._MVIT;

			// Any nonzero _buyVip shows MAX instead of the numbers.
			if ( GameDataSave.currPlayerData._buyVip != 0 ) 
			{
				_vitText.text = "MAX";
			}
			else
			{
				_vitText.text = string.Format ("{0:d} / {1:d} ", GameDataSave.currPlayerData._VIT, GameDataSave.currPlayerData._MVIT);
			}
		}
	}
}
