/*
 * Moves a selection cursor over a graph of LevelMenuItem nodes along each item's up, down, left
 * and right links, and places the _focus transform at the item's _focusPos. Awake starts at _root
 * without calling OnFocus on it. Rest and GotoSelect also hide the old item's preview and show the
 * new one's.
 */
using UnityEngine;

public class LevelMenu : MonoBehaviour {
	public Transform _focus;//光圈
	private LevelMenuItem _current;
	public LevelMenuItem _root;

	void Awake(){
		_current = _root;
		_focus.position = _current._focusPos.position;
	}

	void Start () {
	
	}
	public LevelMenuItem current{
		get{return _current;}
	}
	public LevelMenuItem root{
		get{return _root;}
	}
	void Update () {
	}
	public void SelectLeft(){
		// With no neighbour the selection stays put. The old item loses focus before the switch,
		// so both items see their own flag change.
		if(_current._selectLeft != null){
			_current.LostFocus();
			_current = _current._selectLeft;
			_current.OnFocus();
			UpdateFocus();
		}
	}
	public void SelectRight(){
		if(_current._selectRight != null){
			_current.LostFocus();
			_current = _current._selectRight;
			_current.OnFocus();
			UpdateFocus();
		}
	}
	public void SelectUp(){
		if(_current._selectUp != null){
			_current.LostFocus();
			_current = _current._selectUp;
			_current.OnFocus();
			UpdateFocus();
		}
	}
	public void SelectDown(){
		if(_current._selectDown != null){
			_current.LostFocus();
			_current = _current._selectDown;
			_current.OnFocus();
			UpdateFocus();
		}
	}
	public void Rest(){
		_current.LostFocus();
		_current.ShowViewInfo(false);
		_current = root;
		_current.OnFocus();
		UpdateFocus();
		_current.ShowViewInfo(true);
	}
	public void GotoSelect(LevelMenuItem Item){
		_current.LostFocus();
		_current.ShowViewInfo(false);
		_current = Item;
		_current.OnFocus();
		UpdateFocus();
		_current.ShowViewInfo(true);
	}
	private void UpdateFocus(){
		// Awake has no null check here, so _focus and _root must be set before the first frame.
		if(_focus != null && _current._focusPos != null){
			_focus.position = _current._focusPos.position;
		}
	}
}
