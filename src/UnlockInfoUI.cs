/*
 * Writes a localized line to whichever of a UI Text and a TextMesh are assigned. SetUnlockNumber
 * inserts the number into _formatString with string.Format, then passes the result through
 * LocalStringFormat twice. SeTextLid looks up a string id and formats it once.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockInfoUI : MonoBehaviour {
    public string _formatString;
    public Text _outText;
    public TextMesh _outTextMesh;

 
    public void SetUnlockNumber(int number)
    {
        string textOut = LocalString.LocalStringFormat(string.Format(_formatString, number));
        textOut = LocalString.LocalStringFormat(textOut);
        if (_outText != null)
        {
            _outText.text = textOut;
        }
        if (_outTextMesh != null)
        {
            _outTextMesh.text = textOut;
        }
    }

    public void SeTextLid(int lid)
    {
        string textOut = LocalString.GetStringForID(lid);
        textOut = LocalString.LocalStringFormat(textOut);
        if (_outText != null)
        {
            _outText.text = textOut;
        }
        if (_outTextMesh != null)
        {
            _outTextMesh.text = textOut;
        }
    }
}
