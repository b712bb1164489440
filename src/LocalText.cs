/*
 * Shows the localized string for an ID on a Text or TextMesh, and shows it again when the language
 * hash changes.
 */
using UnityEngine;
using UnityEngine.UI;


public class LocalText : MonoBehaviour {
	public int _lsid;
    public TextMesh _textMesh;
    public Text _text;
    int _currLanguagesHash;
    void Start()
    {
        TextLid(_lsid);
    }
    // 设置文字lid
    public void SetTextLid(int lid)
    {
        // Storing the ID lets Update resolve it again after a language switch.
        _lsid = lid;
        TextLid(lid);
    }
    void TextLid(int lid)
    {
        string str;
        // ID 0 means no text: the target is cleared without a table lookup.
        if (lid != 0)
        {
            str = LocalString.GetStringForID(lid);
        }
        else
        {
            str = string.Empty;
        }
        if (_text != null)
        {
            _text.text = str;
        }
        if (_textMesh != null)
        {
            _textMesh.text = str;
        }
        // Without assigned targets, it falls back to Text and TextMesh components on its own
        // object.
        if (_text == null && _textMesh == null)
        {
            Text t1 = this.GetComponent<Text>();
            if (t1 != null)
            {
                t1.text = str;
            }
            TextMesh t2 = this.GetComponent<TextMesh>();
            if (t2 != null)
            {
                t2.text = str;
            }
        }
        _currLanguagesHash = LocalString.currLanguagesHash;

    }
    void Update()
    {
        if(_currLanguagesHash != LocalString.currLanguagesHash)
        {
            TextLid(_lsid);
        }
    }
}
