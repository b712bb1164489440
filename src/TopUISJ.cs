/*
 * Displays GameDataSave.currSj, polling it every frame and rewriting the text only when it
 * changed; AddSj adds 1000 to the stored value, which the next Update shows.
 */
using UnityEngine;
using UnityEngine.UI;


public class TopUISJ : MonoBehaviour
{
    int _sj;
    public Text _SjText;

    void Awake()
    {
        _sj = GameDataSave.currSj;
        _SjText.text = _sj.ToString();
    }
    public void AddSj()
    {
        GameDataSave.currSj += 1000;
    }
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (_sj != GameDataSave.currSj)
        {
            _sj = GameDataSave.currSj;
            _SjText.text = _sj.ToString();
        }
	}
}
