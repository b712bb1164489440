/*
 * Builds a horizontal strip of text, key and gamepad pieces from the bracketed tokens in
 * _stringFormat, giving every piece the configured height. GetBracketInfos turns the string into
 * BracketInfo entries and adds background colours for some keyboard bindings. CreateUI replaces
 * any previous panel and lays the pieces out from right to left. Update rebuilds the strip when
 * the last input type or the current language hash changes. Rest and Clear let callers force a
 * rebuild or remove the strip.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class ToolbarUI : MonoBehaviour
{
    public RectTransform _panelRes;
    public RectTransform _textRes;
    public RectTransform _keyRes;
    public RectTransform _joystickRes;
    /// <summary>
    /// When true, CreateUI leaves the panel width as the prefab has it instead of fitting it to the
    /// pieces.
    /// </summary>
    public bool _disaleLength;
    public float _spaceBetween;
    /// <summary>
    /// The live panel. CreateUI and Clear destroy it, and CreateUI does so before building, so at
    /// most one strip exists.
    /// </summary>
    GameObject _planel = null;

    public float _hight;
    public int _fontSize;
    /// <summary>
    /// One parsed token; type defaults to text and haveColor to false, so unrecognised tokens show
    /// as plain text without a colour.
    /// </summary>
    public struct BracketInfo
    {
        public enum Type
        {
            text,
            lid,
            keyboard,
            gamePad
        }
        public Type type;
        public string orgTex;
        public string newTex;
        public bool haveColor;
        public Color bgColor;
        public int width;
    }

    public string _stringFormat;
    InControl.BindingSourceType _lastInputDevice;
    /// <summary>
    /// Language hash seen at the last build; Start records it after its first CreateUI.
    /// </summary>
    int _lastLanguageHash;

    // Use this for initialization
    void Start()
    {
        CreateUI();
        _lastLanguageHash = LocalString.currLanguagesHash;
    }

    /// <summary>
    /// Overwrites the remembered input type with a cast value, so Update's comparison fails and the
    /// strip is rebuilt on the next frame, provided the live input type is not that value.
    /// </summary>
    public void Rest()
    {
        _lastInputDevice = (InControl.BindingSourceType)255;
    }
    // Update is called once per frame
    void Update()
    {
        // An empty format never rebuilds, even after Rest or a language change.
        if (_stringFormat.Equals(string.Empty)) return;
        // Both checks can fire in one frame, giving two rebuilds. The input type is refreshed
        // inside parsing, while the language hash is refreshed here.
        if (_lastInputDevice != PlayerInput.InputManage.LastInputType)
        {
            CreateUI();
        }
        if (_lastLanguageHash != LocalString.currLanguagesHash)
        {
            CreateUI();
            _lastLanguageHash = LocalString.currLanguagesHash;
        }


    }
    /// <summary>
    /// Reads eight hex digits as RRGGBBAA, so "80FF0040" gives r 128, g 255, b 0, a 64. Values
    /// whose top byte is 0x80 or more parse as negative ints, and the masks still extract each
    /// byte.
    /// </summary>
    Color hexToRgb(string hex)
    {
        int rgb = int.Parse(hex, NumberStyles.AllowHexSpecifier);

        int r = (rgb >> 24) & 255;
        int g = (rgb >> 16) & 255;
        int b = (rgb >> 8) & 255;
        int a = rgb & 255;

        return new Color32((byte)r, (byte)g, (byte)b, (byte)a);
    }
    /// <summary>
    /// Scans "[...]" pairs left to right, resuming each search at the previous ']'. Contents with
    /// two or more '|' parts are typed by their first character and only the second part is used,
    /// so "[I|Jump|x]" is read like "[I|Jump]". Other contents become plain text holding the raw
    /// string.
    /// </summary>
    List<BracketInfo> GetBracketInfos(string stringFormat)
    {
        List<BracketInfo> bracketInfos = new List<BracketInfo>();

        bracketInfos.Clear();

        int currentIndex = 0;
        while (true)
        {
            int indexStar = stringFormat.IndexOf('[', currentIndex);
            if (indexStar == -1) break;
            int indexEnd = stringFormat.IndexOf(']', indexStar);
            if (indexEnd == -1) break;
            currentIndex = indexEnd;

            BracketInfo bracketInfo = new BracketInfo();

            bracketInfo.orgTex = stringFormat.Substring(indexStar + 1, (indexEnd - indexStar - 1));

            string[] strbuf = bracketInfo.orgTex.Split('|');
            if (strbuf.Length >= 2)
            {
                switch (strbuf[0][0])
                {
                    case 'I':
                        // Recorded for Update, so a later switch between keyboard and gamepad
                        // rebuilds the strip.
                        _lastInputDevice = PlayerInput.InputManage.LastInputType;
                        if (PlayerInput.InputManage.LastInputType == InControl.BindingSourceType.KeyBindingSource)
                        {
                            string subString = PlayerInput.InputManage.GetCurrentkeyboardByName(strbuf[1]);
                            if (subString.Equals("Return")) subString = "Enter";
                            bracketInfo.orgTex = subString;
                            bracketInfo.newTex = "<b>[<color=#ff00ffff><i>" + subString + "</i></color>]</b>";
                            bracketInfo.type = BracketInfo.Type.keyboard;
                            // The colour choice tests the action name, not the looked-up key name.
                            // The four face-button names get their own colours. Start, Back, L and
                            // R share one background, and their orgTex is wrapped in a rich-text
                            // colour tag.
                            if (strbuf[1].Equals("Button A"))
                            {
                                bracketInfo.haveColor = true;
                                bracketInfo.bgColor =  hexToRgb("86C312FF"); 
                            }
                            else if (strbuf[1].Equals("Button B"))
                            {
                                bracketInfo.haveColor = true;
                                bracketInfo.bgColor = hexToRgb("DD3013FF"); 

                            }
                            else if (strbuf[1].Equals("Button X"))
                            {
                                bracketInfo.haveColor = true;
                                bracketInfo.bgColor = hexToRgb("4C13DDFF");
                            }
                            else if (strbuf[1].Equals("Button Y"))
                            {
                                bracketInfo.haveColor = true;
                                bracketInfo.bgColor = hexToRgb("C89600FF"); 
                            }
                            else if (strbuf[1].Equals("Start"))
                            {
                                bracketInfo.haveColor = true;
                                bracketInfo.bgColor = hexToRgb("FFFFFFFF"); 
                                bracketInfo.orgTex = "<color=#000000FF>" + bracketInfo.orgTex + "</color>";
                            }
                            else if (strbuf[1].Equals("Back"))
                            {
                                bracketInfo.haveColor = true;
                                bracketInfo.bgColor = hexToRgb("FFFFFFFF"); 
                                bracketInfo.orgTex = "<color=#000000FF>" + bracketInfo.orgTex + "</color>";
                            }
                            else if (strbuf[1].Equals("Button L"))
                            {
                                bracketInfo.haveColor = true;
                                bracketInfo.bgColor = hexToRgb("FFFFFFFF"); 
                                bracketInfo.orgTex = "<color=#000000FF>" + bracketInfo.orgTex + "</color>";
                            }
                            else if (strbuf[1].Equals("Button R"))
                            {
                                bracketInfo.haveColor = true;
                                bracketInfo.bgColor = hexToRgb("FFFFFFFF");
                                bracketInfo.orgTex = "<color=#000000FF>" + bracketInfo.orgTex + "</color>";
                            }
                            
                        }
                        // Action names are shortened to button letters. Names outside the list
                        // keep the raw "I|name" contents as the label, and type becomes gamePad
                        // either way.
                        if (PlayerInput.InputManage.LastInputType == InControl.BindingSourceType.DeviceBindingSource)
                        {
                            if (strbuf[1].Equals("Button A")) bracketInfo.orgTex = "A";
                            else if (strbuf[1].Equals("Button B")) bracketInfo.orgTex = "B";
                            else if (strbuf[1].Equals("Button X")) bracketInfo.orgTex = "X";
                            else if (strbuf[1].Equals("Button Y")) bracketInfo.orgTex = "Y";
                            else if (strbuf[1].Equals("Start")) bracketInfo.orgTex = "Start";
                            else if (strbuf[1].Equals("Back")) bracketInfo.orgTex = "Back";
                            else if (strbuf[1].Equals("Button L")) bracketInfo.orgTex = "L";
                            else if (strbuf[1].Equals("Button R")) bracketInfo.orgTex = "R";
                            bracketInfo.type = BracketInfo.Type.gamePad;
                        }
                        break;
                    case 'L':
                        // A non-numeric id makes Convert.ToInt32 throw FormatException.
                        int lid = System.Convert.ToInt32(strbuf[1]);
                        bracketInfo.newTex = LocalString.GetStringForID(lid);
                        bracketInfo.type = BracketInfo.Type.lid;
                        break;
                }
            }
            else
            {
                bracketInfo.type = BracketInfo.Type.text;
            }
            bracketInfos.Add(bracketInfo);
        }

        return bracketInfos;
    }
    /// <summary>
    /// Removes the strip without rebuilding. When the format is non-empty, Update still rebuilds it
    /// on the next input-type or language change.
    /// </summary>
    public void Clear()
    {
        if (_planel != null)
        {
            GameObject.Destroy(_planel);
            _planel = null;
        }
    }
    public void CreateUI()
    {
        if (_planel != null)
        {
            GameObject.Destroy(_planel);
            _planel = null;
        }

        List<BracketInfo> bracketInfos = GetBracketInfos(_stringFormat);
        GameObject panel = GameObject.Instantiate(_panelRes.gameObject) as GameObject;
        RectTransform panelRect = panel.GetComponent<RectTransform>();
        panel.transform.SetParent(transform, false);
        float currentDeltaX = 0;
        // Entries are placed from last to first. Each piece sits at currentDeltaX, which then
        // moves left by the piece's width plus _spaceBetween. Widths 40 and 60 with spacing 5 put
        // the last piece at 0 and the first at -45, ending at -110.
        for (int i = bracketInfos.Count - 1; i > -1; i--)
        {
            switch (bracketInfos[i].type)
            {
                case BracketInfo.Type.text:
                    GameObject text = GameObject.Instantiate(_textRes.gameObject) as GameObject;
                    TextUI textUI = text.GetComponent<TextUI>();

                    // The width is computed here from the prefab font size, since the fontSize
                    // assignment below does not resize the rect.
                    textUI.text = bracketInfos[i].orgTex;
                    textUI.hight = _hight;
                    textUI.fontSize = _fontSize;
                    RectTransform textTran = textUI.GetComponent<RectTransform>();
                    textUI.transform.SetParent(panelRect.transform, false);
                    textUI.anchoredPosition = new Vector3(currentDeltaX, textUI.anchoredPosition.y);
                    currentDeltaX = textTran.anchoredPosition.x - textTran.sizeDelta.x - _spaceBetween;
                    break;
                case BracketInfo.Type.lid:
                    GameObject lidObj = GameObject.Instantiate(_textRes.gameObject) as GameObject;
                    TextUI lidTextUI = lidObj.GetComponent<TextUI>();

                    lidTextUI.text = bracketInfos[i].newTex;
                    lidTextUI.hight = _hight;
                    lidTextUI.fontSize = _fontSize;
                    RectTransform lindTran = lidTextUI.GetComponent<RectTransform>();
                    lidTextUI.transform.SetParent(panelRect.transform, false);
                    lidTextUI.anchoredPosition = new Vector3(currentDeltaX, lidTextUI.anchoredPosition.y);
                    currentDeltaX = lindTran.anchoredPosition.x - lindTran.sizeDelta.x - _spaceBetween;
                    break;
                case BracketInfo.Type.keyboard:
                    GameObject keyObj = GameObject.Instantiate(_keyRes.gameObject) as GameObject;
                    KeyboardUI keyboardUI = keyObj.GetComponent<KeyboardUI>();

                    keyboardUI.text = bracketInfos[i].orgTex;
                    keyboardUI.hight = _hight;
                    keyboardUI.fontSize = _fontSize;
                    RectTransform keyTran = keyboardUI.GetComponent<RectTransform>();
                    keyboardUI.transform.SetParent(panelRect.transform, false);
                    keyboardUI.anchoredPosition = new Vector3(currentDeltaX, keyboardUI.anchoredPosition.y);
                    currentDeltaX = keyTran.anchoredPosition.x - keyTran.sizeDelta.x - _spaceBetween;
                    // The background colour is applied only when the key prefab has a _bg and the
                    // token chose a colour; otherwise the prefab colour stays.
                    if (keyboardUI._bg != null)
                    {
                        if (bracketInfos[i].haveColor)
                        {
                            keyboardUI._bg.color = bracketInfos[i].bgColor;
                        }
                    }
                    break;
                case BracketInfo.Type.gamePad:
                    GameObject joyObj = GameObject.Instantiate(_joystickRes.gameObject) as GameObject;
                    // Gamepad pieces get the configured height but no font size.
                    JoystickUI joystickUI = joyObj.GetComponent<JoystickUI>();

                    joystickUI.text = bracketInfos[i].orgTex;
                    joystickUI.hight = _hight;
                    RectTransform joyTran = joystickUI.GetComponent<RectTransform>();
                    joystickUI.transform.SetParent(panelRect.transform, false);
                    joystickUI.anchoredPosition = new Vector3(currentDeltaX, joystickUI.anchoredPosition.y);
                    currentDeltaX = joyTran.anchoredPosition.x - joyTran.sizeDelta.x - _spaceBetween;
                    break;
            }
        }
        // Otherwise the width covers every piece plus one trailing spacing, for example 110 in the
        // example above.
        if (!_disaleLength)
        {
            panelRect.sizeDelta = new Vector2(Mathf.Abs(currentDeltaX), panelRect.sizeDelta.y);
        }

        _planel = panel;
    }
}
