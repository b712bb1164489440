/*
 * Shows an integer as a row of digit sprites. SetValue turns the number into decimal text, hides
 * every renderer, then assigns one sprite per character to consecutive renderers. With _toLeft
 * off, the digits start at the first renderer; with it on, they end at the last renderer. Awake
 * hides all renderers and displays _defaultValue.
 */
using UnityEngine;
using System;

public class SpriteNumber : MonoBehaviour
{
    [Serializable]
    public class NumberSprite
    {
        public Sprite[] _nums = null;
    }

    public int _defaultValue = 0;
    public NumberSprite _numberSprite = null;
    public SpriteRenderer[] _bitImages = null;
    public bool _toLeft = false;

    void Awake()
    {
        for (int index = 0; index != _bitImages.Length; index++)
        {
            if (_bitImages[index] != null)
            {
                _bitImages[index].enabled = false;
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
        string value = v.ToString();

        // do update
        for (int index = 0; index < _bitImages.Length; index++)
        {
            if (_bitImages[index].enabled)
            {
                _bitImages[index].enabled = false;
            }
        }

        if (!_toLeft)
        {
            int index = 0;
            for (int i = 0; i != Math.Min(value.Length, _bitImages.Length); i++)
            {
                // Each character minus '0' indexes _nums, so _nums needs one sprite per digit 0–9.
                // Only the first _bitImages.Length characters are shown.
                _bitImages[index].sprite = _numberSprite._nums[value.ToCharArray()[i] - '0'];
                _bitImages[index].enabled = true;
                index++;
            }
        }
        else
        {
            // Example: 42 with 5 renderers starts at index 3 and fills renderers 3 and 4. If there
            // are more characters than renderers, it starts at 0 and shows the leading characters.
            int index = Math.Max(0, _bitImages.Length - value.Length);
            for (int i = 0; i != Math.Min(value.Length, _bitImages.Length); i++)
            {
                _bitImages[index].sprite = _numberSprite._nums[value.ToCharArray()[i] - '0'];
                _bitImages[index].enabled = true;
                index++;
            }
        }
    }
}
