/*
 * A keyboard-key prompt whose width follows its text. The fixed padding around the text is
 * measured once in Awake and added back whenever the text changes.
 */
using UnityEngine;
using UnityEngine.UI;
public class KeyboardUI : MonoBehaviour {
	public Text _text;
	public Image _bg;
	public RectTransform[] _hightTrans;
	private float _baseWidth;
	void Awake ()
	{
		// Padding = starting width − text width: 120 and 80 give 40.
		_baseWidth = GetComponent<RectTransform>().sizeDelta.x - _text.preferredWidth;
	}
	
	public string text{
		get{
			return _text.text;
		}
		set{
			_text.text = value;
			RectTransform rectTransform = _text.GetComponent<RectTransform>();
			
			// With that padding, text 100 wide makes both the label and the key 140 wide.
			rectTransform.sizeDelta = new Vector2(_text.preferredWidth + _baseWidth, rectTransform.sizeDelta.y);
			GetComponent<RectTransform>().sizeDelta = new Vector2(_text.preferredWidth + _baseWidth, GetComponent<RectTransform>().sizeDelta.y);
		}
	}
	
	public float hight{
		get{
			return GetComponent<RectTransform>().sizeDelta.y;
		}
		set{
			// Only the listed rects change height, while the getter reads this object's own rect.
			for(int i = 0; i != _hightTrans.Length;++i){
				Vector2 v = _hightTrans[i].sizeDelta;
				_hightTrans[i].sizeDelta = new Vector2(v.x, value);
			}
		}
	}

	public int fontSize{
		get{
			return _text.fontSize;
		}
		set{
			_text.fontSize = value;
		}
	}
	
	public float preferredWidth{
		get{
			return GetComponent<RectTransform>().sizeDelta.x;
		}
	}
	
	public Vector2 anchoredPosition{
		get{
			return GetComponent<RectTransform>().anchoredPosition;
		}
		set{
			GetComponent<RectTransform>().anchoredPosition = value;
		}
	}
}
