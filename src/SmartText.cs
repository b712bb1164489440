/*
 * Builds a horizontal strip of UI pieces from the bracketed tokens in _stringFormat, choosing
 * keyboard or gamepad labels from the player's last input type. GetBracketInfos scans the string
 * into BracketInfo entries. CreateUI destroys any previous panel, instantiates a new one and lays
 * the pieces out from right to left. Update rebuilds the strip whenever the live input type
 * differs from the one recorded during parsing. Text outside brackets is not shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class SmartText : MonoBehaviour
{
    public RectTransform _panelRes;
    public RectTransform _textRes;
    public RectTransform _keyRes;
    public RectTransform _joystickRes;
    public float _spaceBetween;
    /// <summary>
    /// The panel currently shown; CreateUI destroys it before making a new one, so only one strip
    /// exists at a time.
    /// </summary>
    GameObject _planel = null;
    /// <summary>
    /// One parsed token; type defaults to text, the first enum member, whenever a token is not
    /// recognised.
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
        public int width;
    }

    public string _stringFormat;
    /// <summary>
    /// Set while parsing an "I|" token; Update compares it with the live input type to decide on a
    /// rebuild.
    /// </summary>
    InControl.BindingSourceType _lastInputDevice;
    
    // Use this for initialization
    void Start()
    {
        CreateUI();

    }

    // Update is called once per frame
    void Update()
    {
        if (_lastInputDevice != PlayerInput.InputManage.LastInputType)
        {
            CreateUI();
        }
    }
    /// <summary>
    /// Scans "[...]" pairs left to right, and each search resumes at the previous ']'. For example,
    /// "[Press][I|Jump]" gives a text entry "Press" followed by an input entry. An unmatched '['
    /// ends the scan.
    /// </summary>
    List<BracketInfo> GetBracketInfos()
    {
        List<BracketInfo> bracketInfos = new List<BracketInfo>();

        bracketInfos.Clear();

        int currentIndex = 0;
        while (true)
        {
            int indexStar = _stringFormat.IndexOf('[', currentIndex);
            if (indexStar == -1) break;
            int indexEnd = _stringFormat.IndexOf(']', indexStar);
            if (indexEnd == -1) break;
            currentIndex = indexEnd;

            BracketInfo bracketInfo = new BracketInfo();

            bracketInfo.orgTex = _stringFormat.Substring(indexStar + 1, (indexEnd - indexStar - 1));
             
            string[] strbuf = bracketInfo.orgTex.Split('|');
            if (strbuf.Length == 2)
            {
                switch (strbuf[0][0])
                {
                    case 'I':
                        _lastInputDevice = PlayerInput.InputManage.LastInputType;
                        if (PlayerInput.InputManage.LastInputType == InControl.BindingSourceType.KeyBindingSource)
                        {
                            // The key name bound to the action replaces the raw contents as the
                            // label.
                            string subString = PlayerInput.InputManage.GetCurrentkeyboardByName(strbuf[1]);
                            if (subString.Equals("Return")) subString = "Enter";
                            bracketInfo.orgTex = subString;
                            bracketInfo.newTex = "<b>[<color=#ff00ffff><i>" + subString + "</i></color>]</b>";
                            bracketInfo.type = BracketInfo.Type.keyboard;
                        }
                        if (PlayerInput.InputManage.LastInputType == InControl.BindingSourceType.DeviceBindingSource)
                        {
                            // Gamepad names outside this list keep the raw "I|name" contents as
                            // their label.
                            if (strbuf[1].Equals("Button A"))      bracketInfo.orgTex = "A";
                            else if (strbuf[1].Equals("Button B")) bracketInfo.orgTex = "B";
                            else if (strbuf[1].Equals("Button X")) bracketInfo.orgTex = "X";
                            else if (strbuf[1].Equals("Button Y")) bracketInfo.orgTex = "Y";
                            else if (strbuf[1].Equals("Start")) bracketInfo.orgTex = "Start";
                            else if (strbuf[1].Equals("Back")) bracketInfo.orgTex = "Back";
                            else if (strbuf[1].Equals("Button L")) bracketInfo.orgTex = "Button L";
                            else if (strbuf[1].Equals("Button R")) bracketInfo.orgTex = "Button R";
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
    public void CreateUI()
    {
        if (_planel != null)
        {
            GameObject.Destroy(_planel);
            _planel = null;
        }

        List<BracketInfo> bracketInfos = GetBracketInfos();
        // The new panel is parented with worldPositionStays false, so it keeps its prefab-local
        // layout under this object.
        GameObject panel = GameObject.Instantiate(_panelRes.gameObject) as GameObject;
        RectTransform panelRect = panel.GetComponent<RectTransform>();
        panel.transform.SetParent(transform, false);
        float currentDeltaX = -0;
        // Walks entries from last to first. Each piece is placed at currentDeltaX, which then
        // moves left by its width plus _spaceBetween. With widths 40 and 60 and spacing 5, the
        // last piece sits at 0, the first at -45, and currentDeltaX ends at -110.
        for (int i = bracketInfos.Count - 1; i > -1; i--)
        {
            switch (bracketInfos[i].type)
            {
                case BracketInfo.Type.text:
                    GameObject text = GameObject.Instantiate(_textRes.gameObject) as GameObject;
                    TextUI textUI = text.GetComponent<TextUI>();

                    // Setting text resizes the piece through TextUI, so its width is read only
                    // after this assignment.
                    textUI.text = bracketInfos[i].orgTex;

                    RectTransform textTran = textUI.GetComponent<RectTransform>();
                    textUI.transform.SetParent(panelRect.transform, false);
                    textUI.anchoredPosition = new Vector3(currentDeltaX, textUI.anchoredPosition.y);
                    currentDeltaX = textTran.anchoredPosition.x - textTran.sizeDelta.x - _spaceBetween;
                    break;
                case BracketInfo.Type.lid:
                    GameObject lidObj = GameObject.Instantiate(_textRes.gameObject) as GameObject;
                    TextUI lidTextUI = lidObj.GetComponent<TextUI>();

                    lidTextUI.text = bracketInfos[i].newTex;

                    RectTransform lindTran = lidTextUI.GetComponent<RectTransform>();
                    lidTextUI.transform.SetParent(panelRect.transform, false);
                    lidTextUI.anchoredPosition = new Vector3(currentDeltaX, lidTextUI.anchoredPosition.y);
                    currentDeltaX = lindTran.anchoredPosition.x - lindTran.sizeDelta.x - _spaceBetween;
                    break;
                case BracketInfo.Type.keyboard:
                    GameObject keyObj = GameObject.Instantiate(_keyRes.gameObject) as GameObject;
                    KeyboardUI keyboardUI = keyObj.GetComponent<KeyboardUI>();

                    keyboardUI.text = bracketInfos[i].orgTex;

                    RectTransform keyTran = keyboardUI.GetComponent<RectTransform>();
                    keyboardUI.transform.SetParent(panelRect.transform, false);
                    keyboardUI.anchoredPosition = new Vector3(currentDeltaX, keyboardUI.anchoredPosition.y);
                    currentDeltaX = keyTran.anchoredPosition.x - keyTran.sizeDelta.x - _spaceBetween;
                    break;
                case BracketInfo.Type.gamePad:
                    GameObject joyObj = GameObject.Instantiate(_joystickRes.gameObject) as GameObject;
                    KeyboardUI joystickUI = joyObj.GetComponent<KeyboardUI>();

                    joystickUI.text = bracketInfos[i].orgTex;

                    RectTransform joyTran = joystickUI.GetComponent<RectTransform>();
                    joystickUI.transform.SetParent(panelRect.transform, false);
                    joystickUI.anchoredPosition = new Vector3(currentDeltaX, joystickUI.anchoredPosition.y);
                    currentDeltaX = joyTran.anchoredPosition.x - joyTran.sizeDelta.x - _spaceBetween;
                    break;
            }
        }

        // Panel width is the whole distance covered, including one trailing spacing: 110 in the
        // example above.
        panelRect.sizeDelta = new Vector2(Mathf.Abs(currentDeltaX), panelRect.sizeDelta.y);
        _planel = panel;
    }
}
