/*
 * A single selectable node: it holds a frame anchor, a camera anchor, the _禁止选择 and _跳过 flags read
 * by the menus, and links to its neighbours, and it can find the nearest enclosing menu of either
 * kind.
 */
using UnityEngine;

//单个项
public class SelectMenuItem : MonoBehaviour
{
	public Transform _焦点;
	public Transform _摄像机位置;
	public bool _禁止选择;
	public bool _跳过;
	
	public SelectMenuItem _up;
	public SelectMenuItem _down;
	public SelectMenuItem _left;
	public SelectMenuItem _right;
	
	public SelectMenuItem _L;
	public SelectMenuItem _R;
	
	
	/// <summary>
	/// After Awake a menu has a frame position for this item even when no _焦点 was assigned.
	/// </summary>
	void Awake()
	{
		if(_焦点 == null){
			_焦点 = transform;
		}
	}
	
	/// <summary>
	/// Checks this object, then each parent upward, and returns the nearest SelectMenu2 or null.
	/// </summary>
	public SelectMenu2 GetSelectMenu2() {
		SelectMenu2 selectMenu = this.GetComponent<SelectMenu2>();
		if(selectMenu != null){
			return selectMenu;
		}
		var ui = transform;
		while(ui.parent != null)
		{
			selectMenu = ui.parent.GetComponent<SelectMenu2>();
			if(selectMenu != null){
				return selectMenu;
			}
			ui = ui.parent;
		}
		return null;
	}

	/// <summary>
	/// Same upward search, for SelectMenu.
	/// </summary>
	public SelectMenu GetSelectMenu(){
		SelectMenu selectMenu = this.GetComponent<SelectMenu>();
		if(selectMenu != null){
			return selectMenu;
		}
		var ui = transform;
		while(ui.parent != null)
		{
			selectMenu = ui.parent.GetComponent<SelectMenu>();
			if(selectMenu != null){
				return selectMenu;
			}
			ui = ui.parent;
		}
		return null;
	}
	
	public void SetSkipSelect(bool skip){
		_跳过 = skip;
	}

	public void SetDisableSelect(bool d) {
		_禁止选择 = d;
	}
}
