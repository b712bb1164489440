/*
 * Shows the player's bottle count in a Text and rewrites it only on change; the -1 start forces a
 * first write.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopUIBottle : MonoBehaviour
{
	public Text _bottle ;

	private int _lastbottle =-1;
	void Start ()
	{
		Update();
	}

	// Update is called once per frame
	void Update ()
	{

		if (_lastbottle != GameDataSave.currPlayerData._bottle) {
			_lastbottle = GameDataSave.currPlayerData._bottle;
			_bottle.text = _lastbottle.ToString ();
		}
	}
}
