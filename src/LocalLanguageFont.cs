/*
 * Makes dynamic fonts pre-render the glyphs that the game's text needs. BuildFonts loads the
 * LocalLanguageFont prefab from Resources and runs buildFonts on its component. buildFonts first
 * joins every language name with the text of the file that GetLanguageFileName returns for it.
 * Then, for each BuildFont entry, it builds one character string from that entry's sources and
 * asks the entry's font to put those glyphs into its texture at the entry's size.
 */
using System;
using UnityEngine;
public class LocalLanguageFont : MonoBehaviour
{
    [Serializable]
    public struct BuildFont
    {
        public Font font;
        public int fontSize;
        public FontStyle style;
        public bool allLanguages;
        public TextAsset[] _textAssets;
        public string _customSet;
        public bool ascii;
    }

    public BuildFont[] _buildFonts;

    public static void BuildFonts()
    {
        GameObject fonts = Resources.Load("font/LocalLanguageFont", typeof(GameObject)) as GameObject;
        fonts.GetComponent<LocalLanguageFont>().buildFonts();
    }
    void buildFonts()
    {
        string[] languages = LocalString.GetLanguages();
        System.Text.StringBuilder allLanguageSB = new System.Text.StringBuilder();
        for (int i = 0; i != languages.Length; ++i)
        {
            allLanguageSB.Append(languages[i]);
            string fileName = LocalString.GetLanguageFileName(languages[i]);
            TextAsset ta = (TextAsset)Resources.Load(fileName, typeof(TextAsset)); 
            // A language whose file is missing from Resources adds only its name to the shared
            // string.
            if(ta!=null)
            {
                allLanguageSB.Append(ta.text);
            }
        }
        for (int i = 0; i != _buildFonts.Length; ++i)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int j = 0; j != _buildFonts[i]._textAssets.Length; ++j)
            {
                sb.Append(_buildFonts[i]._textAssets[j].text);
            }
            sb.Append(_buildFonts[i]._customSet);
            if(_buildFonts[i].allLanguages)
            {
                sb.Append(allLanguageSB);
            }
            if(_buildFonts[i].ascii)
            {
                // Appends character codes 0 through 254, so the whole low character range is
                // requested.
                for(int j = 0; j != 255; ++j)
                {
                    sb.Append((char)j);
                }
            }
            _buildFonts[i].font.RequestCharactersInTexture(sb.ToString(), _buildFonts[i].fontSize);
        }
    }
}
