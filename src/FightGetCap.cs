/*
 * Mirrors GameDataSave.currCap into the _cap text, rewriting it only when the value changes; the
 * -1 start forces a first write unless currCap is itself -1.
 */
using UnityEngine;
using UnityEngine.UI;

public class FightGetCap : MonoBehaviour {
    public Text _cap;
    private int _lastCap = -1;

    void Start () {
	
	}
	
	void Update ()
    {
        if (_lastCap != GameDataSave.currCap)
        {
            _lastCap = GameDataSave.currCap;
            _cap.text = _lastCap.ToString();
        }
    }
}
