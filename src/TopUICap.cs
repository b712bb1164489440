/*
 * Displays GameDataSave.currCap, polling it every frame and rewriting the text only when it
 * changed; AddCap adds 1000 to the stored value, which the next Update shows.
 */
using UnityEngine;
using UnityEngine.UI;


public class TopUICap : MonoBehaviour {
    int _cap;
    public Text _capText;

    void Awake()
    {
        _cap = GameDataSave.currCap;
        _capText.text = _cap.ToString();
    }
    public void AddCap()
    {
        GameDataSave.currCap += 1000;
    }
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

        if (_cap != GameDataSave.currCap)
        {
            _cap = GameDataSave.currCap;
            _capText.text = _cap.ToString();
        }
	}
}
