/*
 * Wraps a UI Text so that changing its string resizes both the text rect and this object's rect to
 * fit, keeping the padding measured in Awake. The other properties forward height, font size and
 * anchored position to the RectTransforms.
 */
using UnityEngine;

public class TextUI : MonoBehaviour
{
    public UnityEngine.UI.Text _text;

    public float _baseWidth;
    public float _sizeOffsetX;


    public RectTransform[] _hightTrans;

    public string text
    {
        get
        {
            return _text.text;
        }
        set
        {

            _text.text = value;
            RectTransform textTransforn = _text.GetComponent<RectTransform>();
            textTransforn.sizeDelta = new Vector2(_text.preferredWidth + _baseWidth , textTransforn.sizeDelta.y);
            
            GetComponent<RectTransform>().sizeDelta = new Vector2(_text.preferredWidth + _baseWidth , GetComponent<RectTransform>().sizeDelta.y);
        }
    }

    /// <summary>
    /// Reading returns this object's height, while writing sets only the _hightTrans rects.
    /// </summary>
    public float hight
    {
        get
        {
            return GetComponent<RectTransform>().sizeDelta.y;
        }
        set
        {
            for (int i = 0; i != _hightTrans.Length; i++)
            {
                Vector2 sizeTran = _hightTrans[i].sizeDelta;
                _hightTrans[i].sizeDelta = new Vector2(sizeTran.x, value);
            }
        }

    }

    public int fontSize
    {
        get
        {
            return _text.fontSize;
        }
        set
        {
            _text.fontSize = value;
        }
    }
    public float preferredWidth
    {
        get
        {
            return GetComponent<RectTransform>().sizeDelta.x;
        }
    }

    public Vector2 anchoredPosition
    {
        get
        {
            return GetComponent<RectTransform>().anchoredPosition;
        }
        set
        {
            GetComponent<RectTransform>().anchoredPosition = value;
        }
    }

    // Use this for initialization
    void Awake()
    {
        // Padding is the prefab width minus the prefab text's preferred width. For example, width
        // 100 with text needing 80 gives 20, so a later string needing 50 makes both rects 70
        // wide.
        _baseWidth = (GetComponent<RectTransform>().sizeDelta.x) - (_text.preferredWidth);
    }
}
