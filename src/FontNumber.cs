/*
 * Shows an integer as a row of digit sprites cut from a font's texture. The first instance to wake
 * builds a static table of ten digit sprites shared by every instance, then each instance hides
 * its slots and shows _defaultValue. SetValue hides all slots and fills one slot per digit.
 */
using UnityEngine;
using System;

public class FontNumber : MonoBehaviour {

    [Serializable]
    public class NumberSprite
    {
        public Sprite[] _nums;
    }
    public int _defaultValue;
    public int _fontSize = 32;
    public Font _font;
    /// <summary>
    /// Built once from the first instance's _font and _fontSize; later instances reuse it whatever
    /// font they hold.
    /// </summary>
    private static NumberSprite s_numberSprite;
    public SpriteRenderer[] _bitImages;
    public bool _toLeft;

	// Use this for initialization
	void Awake () {
        for (int i = 0; i != _bitImages.Length; i++)
        {
            if (_bitImages[i] != null) _bitImages[i].enabled = false;
        }
        if (s_numberSprite == null)
        {
            s_numberSprite = new NumberSprite();
            s_numberSprite._nums = new Sprite[10];
            _font.RequestCharactersInTexture("0123456789", _fontSize, FontStyle.Normal);
            for (int i = 0; i != 10; i++)
            {
                CharacterInfo ch = new CharacterInfo();
                if (_font.GetCharacterInfo(i.ToString().ToCharArray()[0], out ch, _fontSize, FontStyle.Normal))
                {
                    // Glyph UVs are fractions of the texture, so multiplying by its width and
                    // height gives the pixel rectangle Sprite.Create needs.
                    Rect rectLocal = new Rect(ch.uv.x * _font.material.mainTexture.width, ch.uv.y * _font.material.mainTexture.height,
                                                ch.uv.width * _font.material.mainTexture.width, ch.uv.height * _font.material.mainTexture.height);
                    s_numberSprite._nums[i] = Sprite.Create(_font.material.mainTexture as Texture2D, rectLocal, new Vector2(0.5f, 0.5f));
                }
            }
        }
        SetValue(_defaultValue);
	}

    public void SetColor(Color c)
    {
        for (int i = 0; i < _bitImages.Length; i++)
        {
            _bitImages[i].color = c;
        }
    }

    public void SetValue(int v)
    {
        string s = v.ToString();
        for (int i = 0; i < _bitImages.Length; i++)
        {
            SpriteRenderer number = _bitImages[i];
            if (number.enabled)
            {
                number.enabled = false;
            }
        }
        // Without _toLeft, digits fill from slot 0: 3 slots showing 42 use slots 0 and 1. Digits
        // beyond the slot count are dropped, so 12345 in 3 slots shows 123.
        if (! _toLeft)
        {
            int index = 0;
            for (int i = 0; i != Math.Min(s.Length, _bitImages.Length); i++)
            {
                SpriteRenderer number = _bitImages[index];
                // Subtracting 48, the code of '0', turns the digit character into its index in the
                // sprite table.
                number.sprite = s_numberSprite._nums[s.ToCharArray()[i] - 48];
                number.enabled = true;
                index++;
            }
        }
        else
        {
            // With _toLeft the digits end at the last slot: 3 slots showing 42 start at index 1
            // and fill slots 1 and 2.
            int index = Math.Max(_bitImages.Length - s.Length, 0);
            for (int i = 0; i != Math.Min(s.Length, _bitImages.Length); i++)
            {
                SpriteRenderer number = _bitImages[index];
                number.sprite = s_numberSprite._nums[s.ToCharArray()[i] - 48];
                number.enabled = true;
                index++;
            }
        }
    }
}
