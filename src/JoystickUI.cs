/*
 * Shows a gamepad button icon in place of keyboard text. It has the same property set as
 * KeyboardUI: text picks a sprite and fontSize does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
public class JoystickUI : MonoBehaviour {
	
	public Image _bg;
	public RectTransform[] _hightTrans;
	
	public Image _icon;
	public Sprite _a;
	public Sprite _b;
	public Sprite _x;
	public Sprite _y;
	public Sprite _start;
	public Sprite _back;
	public Sprite _l;
	public Sprite _r;
	
	public string text{
		get{
			return "";
		}
		set{
            // Matches exact button names; any other value leaves the sprite unchanged.
            if(value.Equals("A")){
				_icon.sprite = _a;
			}else if(value.Equals("B")){
				_icon.sprite = _b;
			}else if(value.Equals("X")){
				_icon.sprite = _x;
			}else if(value.Equals("Y")){
				_icon.sprite = _y;
			}else if(value.Equals("Start")){
				_icon.sprite = _start;
			}else if(value.Equals("Back")){
				_icon.sprite = _back;
			}else if(value.Equals("L")){
				_icon.sprite = _l;
			}else if(value.Equals("R")){
				_icon.sprite = _r;
			}
		}
	}

	public int fontSize{
		get{
			return 0;
		}
		set{
	
		}
	}
	
	/// <summary>
	/// The setter resizes every listed rect, while the getter reads this object's own height.
	/// </summary>
	public float hight{
		get{
			return GetComponent<RectTransform>().sizeDelta.y;
		}
		set{
			for(int i = 0; i != _hightTrans.Length;++i){
				Vector2 v = _hightTrans[i].sizeDelta;
				_hightTrans[i].sizeDelta = new Vector2(v.x, value);
			}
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
