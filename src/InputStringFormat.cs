/*
 * Fills a UI Text and a TextMesh from a format string whose bracketed tokens are replaced.
 * "[I|name]" becomes a styled key label for the last used input device, and "[L|id]" becomes a
 * localized string. Tokens are parsed in Start. When an input token was seen, Update rebuilds the
 * text whenever the last input device type changes, so prompts follow a switch between keyboard
 * and controller.
 */
using UnityEngine;
using System.Collections.Generic;

public class InputStringFormat : MonoBehaviour
{
    [SerializeField]
    private string _stringFormat;
    [SerializeField]
    private UnityEngine.UI.Text _text;
    [SerializeField]
    private TextMesh _textMesh;

    /// <summary>
    /// Set once any input token is parsed and never cleared; it enables the device check in Update.
    /// </summary>
    private bool _trackInputType;
    private InControl.BindingSourceType _lastInputDevice;

    public class StringInfo
    {
        public string orgStr;
        /// <summary>
        /// Replacement text. It is left null when no rule matches, and String.Replace with a null
        /// value removes the token from the output.
        /// </summary>
        public string newStr;
        public int start;
        public int end;
    }

    List<StringInfo> _stringInfos;

	// Use this for initialization
	void Awake ()
    {
        _stringInfos = new List<StringInfo>();
	}

    void Start()
    {
        UpdateInfo();
    }

    void UpdateInfo()
    {
        _stringInfos.Clear();
        int current = 0;
        for (;;)
        {
            // Example: for "Press [I|Button A] to [L|12]", the first pass finds start 6 and end
            // 17, giving orgStr "[I|Button A]" and key "I|Button A".
            int start = _stringFormat.IndexOf('[', current);
            if (start == -1)
                break;
            
            int end = _stringFormat.IndexOf(']', start);
            if (end == -1)
                break;
            // The next search starts from this ']', so brackets are matched left to right. A '['
            // with no later ']' ends parsing and leaves the rest as literal text.
            current = end;

            StringInfo stringPointInfo = new StringInfo();
            stringPointInfo.start = start;
            stringPointInfo.end = end;
            stringPointInfo.orgStr = _stringFormat.Substring(start, end - start + 1);
            string origKeyStr = _stringFormat.Substring(start + 1, end - start - 1);

            string[] split = origKeyStr.Split('|');
            // Only tokens with exactly one '|' are recorded, and any others stay in the text
            // unchanged. The part before '|' must not be empty, because its first character is
            // read.
            if (split.Length == 2)
            {
                switch (split[0][0])
                {
                    case 'I':       // 输入类型
                        _trackInputType = true;     // 追踪类型

                        _lastInputDevice = PlayerInput.InputManage.LastInputType;
                        // With a keyboard, the bound key name is looked up and "Return" is shown
                        // as "Enter". With a controller, only the listed button names get a
                        // coloured label, and any other device type leaves newStr null.
                        if (PlayerInput.InputManage.LastInputType == InControl.BindingSourceType.KeyBindingSource)
                        {
                            // 主要是将名称键位匹配，pico载入的键位如果不是空格
                            string keyboardName = PlayerInput.InputManage.GetCurrentkeyboardByName(split[1]);
                            if (keyboardName.Equals("Return"))  // 特殊情况
                            {
                                keyboardName = "Enter";
                            }
                            stringPointInfo.newStr = "<b>[<color=#ff00ffff><i>" + keyboardName + "</i></color>]</b>";
                        }
                            
                        if (PlayerInput.InputManage.LastInputType == InControl.BindingSourceType.DeviceBindingSource)
                        {
                            if (split[1].Equals("Button A"))
                            {
                                stringPointInfo.newStr = "<b>[<color=#008000ff><i>A</i></color>]</b>";
                            }
                            else if (split[1].Equals("Button B"))
                            {
                                stringPointInfo.newStr = "<b>[<color=#ff0000ff><i>B</i></color>]</b>";
                            }
                            else if (split[1].Equals("Button X"))
                            {
                                stringPointInfo.newStr = "<b>[<color=#0000ffff><i>X</i></color>]</b>";
                            }
                            else if (split[1].Equals("Button Y"))
                            {
                                stringPointInfo.newStr = "<b>[<color=#ffa500ff><i>Y</i></color>]</b>";
                            }
                            else if (split[1].Equals("Start"))
                            {
                                stringPointInfo.newStr = "<b>[<color=#ffff00ff><i>Start</i></color>]</b>";
                            }
                            else if (split[1].Equals("Back"))
                            {
                                stringPointInfo.newStr = "<b>[<color=#ffff00ff><i>Back</i></color>]</b>";
                            }
                            else if (split[1].Equals("Button L"))
                            {
                                stringPointInfo.newStr = "<b>[<color=#ffff00ff><i>L</i></color>]</b>";
                            }
                            else if (split[1].Equals("Button R"))
                            {
                                stringPointInfo.newStr = "<b>[<color=#ffff00ff><i>R</i></color>]</b>";
                            }
                        }
                        break;
                    case 'L':       // 本地化字符
                        // The part after '|' must be a decimal integer, because Convert.ToInt32
                        // throws otherwise.
                        int id = System.Convert.ToInt32(split[1]);
                        stringPointInfo.newStr = LocalString.GetStringForID(id);
                        break;
                }
                _stringInfos.Add(stringPointInfo);
            }

            // The text is rebuilt and written after each token, so the pass for the last token
            // holds every replacement. A format with no complete token never writes the text,
            // which keeps whatever it held. Replace swaps every occurrence, so a repeated token is
            // handled by its first entry.
            string newStringFormat = _stringFormat.Clone() as string;
            for (int i = 0; i != _stringInfos.Count; i++)
            {
                newStringFormat = newStringFormat.Replace(_stringInfos[i].orgStr, _stringInfos[i].newStr);
            }

            if (_text != null)
            {
                _text.text = newStringFormat;
            }

            if (_textMesh != null)
            {
                _textMesh.text = newStringFormat;
            }
      
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Only device types are compared, so the text is parsed again once per change rather than
        // every frame.
        if (_trackInputType)
        {
            if (PlayerInput.InputManage.LastInputType != _lastInputDevice)
                UpdateInfo();
        }
	}
}
