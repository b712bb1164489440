/*
 * Shows one message prefab at a time. ShowMessage destroys any earlier instance and creates a new
 * one. If a Text exists at text_path under it, ShowMessage fills it with the localized string for
 * the id. CloseMessage destroys the current instance.
 */
using UnityEngine;

public class UnlockHeroMessage : MonoBehaviour {
    public GameObject _res;
    public string text_path;
    GameObject _message;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ShowMessage(int lid)
    {
        if (_message != null) GameObject.Destroy(_message);
        _message = GameObject.Instantiate(_res);

        Transform childTran = _message.transform.FindChild(text_path);
        UnityEngine.UI.Text text = (childTran != null) ? childTran.GetComponent<UnityEngine.UI.Text>() : null;
        if (text != null)
        {
            text.text = LocalString.GetStringForID(lid);
        }
    }
    public void CloseMessage()
    {
        if (_message != null)
        {
           GameObject.Destroy(_message);
        }
    }
}
