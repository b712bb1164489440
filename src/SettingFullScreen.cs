using UnityEngine;

/// <summary>
/// Fills a two-entry full-screen/windowed list in the same order as Setting.FullScreenInit.
/// </summary>
public class SettingFullScreen : MonoBehaviour {
    public ManuTextChange _manuTextChange;
	// Use this for initialization
	void Start () {
        string stringFull = LocalString.GetStringForID(1);
        string stringFullName = LocalString.GetStringForID(2);
        string[] stringList = new string[2] { stringFull, stringFullName };
        _manuTextChange.textList = stringList;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
