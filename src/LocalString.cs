/*
 * Resolves localized text from tables read through OOFormArray. A language table is read once and
 * cached, and lists the languages and their string files. The current language's string table
 * loads on the first lookup and is dropped by SetLocal, which also changes the hash that LocalText
 * and LocalSmartText poll in Update to refresh. LocalStringFormat expands bracketed tokens through
 * SplitForamt: 'L' and 'M' tokens become strings by ID, and 'I' tokens become colored rich-text
 * hints for the last input device.
 */
using UnityEngine;
using System;
using PlayerInput;
using InControl;
using System.Text;
public class LocalString : MonoBehaviour {

    public class StringInfo
    {
        public string orgStr;
        public string newStr;
        public int start;
        public int end;
    }
    static OOFormArray s_language;
    static OOFormArray s_string;
    /// <summary>
    /// Language in effect before SetLocal is first called; the hash starts from the same name.
    /// </summary>
    static string s_local = "简体中文";
    static int s_languages_hash = Animator.StringToHash(s_local);
    public static void SetLocal(string lang)
    {
        LocalLanguageFont.BuildFonts();
        string[] languages = GetLanguages();
        for (int i = 0; i != languages.Length; ++i)
        {
            if(languages[i].Equals(lang))
            {
                s_local = lang;
                break;
            }
        }
        // The new hash makes each LocalText and LocalSmartText redraw on its next Update. Clearing
        // s_string makes GetStringForID reload the table for the current language.
        s_languages_hash = Animator.StringToHash(lang);
        s_string = null;
    }
    public static string GetCurrentlanguages()
    {
        return s_local;
    }

    public static int currLanguagesHash
    {
        get
        {
            return s_languages_hash;
        }
        set
        {
        }
    }
    public static string GetLocal()
    {
        return s_local;
    }

    public static string[] GetLanguages()
    {
        // The language table is read on the first call and reused afterwards. Each returned name
        // is the entry mData[i][0] for each i below mColumnCount.
        if (s_language == null)
        {
            s_language = OOFormArray.ReadFromResources("Characters/language");
        }
        string[] result = new string[s_language.mColumnCount];
        for (int i = 0; i != s_language.mColumnCount; ++i)
        {
            result[i] = s_language.mData[i][0];
        }
        return result;
    }
    public static string GetLanguageFileName(string language)
    {
        GetLanguages();
        if (s_language == null)
        {
            s_language = OOFormArray.ReadFromResources("Characters/language");
        }
        // The path comes from the current language's entry at row 1 of the language table, with
        // the Characters folder prepended. Once a string table is cached, the method returns an
        // empty string.
        if (s_string == null)
        {
            string fileName = s_language.GetString(new object[] { s_local, 1 });

            return "Characters/" + fileName;
        }
        return string.Empty;
    }
    public static string GetStringForID(int id)
    {
        GetLanguages();
        if (s_language == null)
        {
            s_language = OOFormArray.ReadFromResources("Characters/language");
        }
        // The current language's string table is loaded lazily and stays cached until SetLocal
        // clears it.
        if (s_string == null)
        {
            string fileName = s_language.GetString(new object[] { s_local, 1 });

            s_string = OOFormArray.ReadFromResources("Characters/" + fileName);
        }

        string sid = id.ToString();
        // A linear search over the rows compares the ID column, as text, with the decimal form of
        // id; for example, id 12 matches a row whose ID reads "12". A missing ID gives an empty
        // string.
        for (int i = 0; i != s_string.mRowCount; ++i)
        {
            if (sid.Equals(s_string.GetString(new object[] { "ID", i })))
            {
                string str = s_string.GetString(new object[] { "Text", i });
                // Table text stores line breaks as a backslash followed by n, and they become real
                // newlines here.
                str = str.Replace("\\n", "\n");
                return str;
            }
        }

        return string.Empty;
    }
    /// <summary>
    /// Copies text outside brackets unchanged and replaces each bracketed token with SplitForamt's
    /// result. For "Press [I|Jump] now", the first pass copies "Press " up to the '[' at index 6.
    /// The second pass finds ']' at 13 and passes the six characters "I|Jump". The third pass
    /// copies " now".
    /// </summary>
    public static string LocalStringFormat(string stringFormat)
    {
        string strResult = string.Empty;
        for (int i = 0; i < stringFormat.Length;)
        {
            char c = stringFormat[i];
            if (c == '[')
            {
                int index = stringFormat.IndexOf(']', i);
                // A '[' with no later ']' abandons the whole result: the method logs an error and
                // returns an empty string rather than partial text.
                if (index == -1)
                {
                    Debug.LogError("not find ']'");
                    return string.Empty;
                }
                int length = index + 1 - i;
                strResult += SplitForamt(stringFormat.Substring(i + 1, length - 2));
                i = index + 1;
                continue;
            }
            else
            {
                // A plain-text run ends at the next '[' or, if there is none, at the end of the
                // template.
                int index = stringFormat.IndexOf('[', i);
                if (index == -1)
                {
                    strResult += stringFormat.Substring(i, stringFormat.Length - i);
                    i = stringFormat.Length;
                    continue;
                }
                else
                {
                    strResult += stringFormat.Substring(i, index - i);
                    i = index;
                    continue;
                }
            }
        }
        strResult = strResult.Replace("\\n", "\n");
        return strResult;
    }

    /// <summary>
    /// A token with exactly one '|' is read by the first character before it. Anything else, such
    /// as "abc" or "a|b|c", is returned as written. An unknown type letter, or an 'I' hint that
    /// matches no case, gives an empty string.
    /// </summary>
    public static string SplitForamt(string src)
    {
        // table | enum
        var foramtVals = src.Split('|');
        if(foramtVals.Length==2)
        {
            switch (foramtVals[0][0])
		    {
                case 'I':
                    if (PlayerInput.InputManage.LastInputType == BindingSourceType.KeyBindingSource)
                    {
                        // Keyboard hints show the name that GetCurrentkeyboardByName returns for
                        // the part after '|', with Return shown as Enter.
                        string cu = InputManage.GetCurrentkeyboardByName(foramtVals[1]);
                        // 需要统一规格
                        if(cu.Equals("Return"))
                        {
                            cu = "Enter";
                        }
                        return "<b>[<color=#ff00ffff>" + cu + "</color>]</b>";
                    }
                    else if (PlayerInput.InputManage.LastInputType == BindingSourceType.DeviceBindingSource)
                    {
                        // Controller hints map fixed names to colored labels. The part after '|'
                        // must match exactly, as in "Button A".
                        if (foramtVals[1].Equals("Button A"))
                        {
                            return "<b>[<color=#008000ff><i>A</i></color>]</b>";
                        }
                        else if(foramtVals[1].Equals("Button B"))
                        {
                            return "<b>[<color=#ff0000ff><i>B</i></color>]</b>";
                        }
                        else if (foramtVals[1].Equals("Button X"))
                        {
                            return "<b>[<color=#0000ffff><i>X</i></color>]</b>";
                        }
                        else if (foramtVals[1].Equals("Button Y"))
                        {
                            return "<b>[<color=#ffa500ff><i>Y</i></color>]</b>";
                        }
                        else if (foramtVals[1].Equals("Start"))
                        {
                            return "<b>[<color=#ffff00ff><i>Start</i></color>]</b>";
                        }
                        else if (foramtVals[1].Equals("Back"))
                        {
                            return "<b>[<color=#ffff00ff><i>Back</i></color>]</b>";
                        }
                        else if (foramtVals[1].Equals("Button L"))
                        {
                            return "<b>[<color=#ffff00ff>LB</color>]</b>";
                        }
                        else if (foramtVals[1].Equals("Button R"))
                        {
                            return "<b>[<color=#ffff00ff>RB</color>]</b>";
                        }
                    }
                    break;
                case 'L':
                    // 'L' and 'M' tokens both parse the part after '|' as an integer ID and look
                    // it up. A non-numeric part makes Convert.ToInt32 throw FormatException.
                    int id = Convert.ToInt32(foramtVals[1]);
                    return GetStringForID(id);
                case 'M':
                    int met = Convert.ToInt32(foramtVals[1]);
                    string strMet = GetStringForID(met);
                    return strMet;
		    }	
        }
        else
        {
            return src;
        }
        return string.Empty;
    }
}
