/*
 * Shows a template expanded by LocalString.LocalStringFormat on a Text or TextMesh, optionally
 * upper- or lower-cased, and redraws it when the language or the last input device changes.
 */
using UnityEngine;
using UnityEngine.UI;
public class LocalSmartText : MonoBehaviour
{
    [System.Serializable]
    public enum Convert
    {
        None,
        ToUpper,
        ToLower,
    }
    /// <summary>
    /// A template with bracketed tokens such as [I|Button A] or [L|12], in the form that
    /// LocalString.LocalStringFormat reads.
    /// </summary>
    public string _smartText;
    public TextMesh _textMesh;
    public Text _text;
    int _currLanguagesHash = 0;
    InControl.BindingSourceType _lastInputDevice;
    public Convert _convert;
    void Start()
    {
        updateString();
    }
    void updateString()
    {
        string str = LocalString.LocalStringFormat(_smartText);
        // None leaves the casing as formatted; ToUpper and ToLower follow the current culture.
        switch(_convert)
        {
            case Convert.ToLower:
                str = str.ToLower();
                break;
            case Convert.ToUpper:
                str = str.ToUpper();
                break;
        }
        if (_text != null)
        {
            _text.text = str;
        }
        if (_textMesh != null)
        {
            _textMesh.text = str;
        }
        // Only when neither target is assigned does it look for Text and TextMesh components on
        // its own object, and it sets whichever exist.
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
        // Stores the hash and the input device so that Update reformats after either changes.
        _currLanguagesHash = LocalString.currLanguagesHash;
        _lastInputDevice = PlayerInput.InputManage.LastInputType;
    }
    void Update()
    {
        // Input hints follow the current input device, so a device change reformats too.
        if (_currLanguagesHash != LocalString.currLanguagesHash || _lastInputDevice != PlayerInput.InputManage.LastInputType)
        {
            updateString();
        }
    }
}
