/*
 * Cycles through a list of localized strings with left and right input, wrapping at both ends. The
 * current string is written to a Text, a TextMesh, or both. Input is throttled in real time by
 * _lockInputTime.
 */
using UnityEngine;
using UnityEngine.UI;
using KopiLua;	

public class ManuTextChange : MonoBehaviourInput
{
	[HideInInspector]
	private string[] _textList;
	public Text _text;
	public TextMesh _textMesh;
	public int[] _lidList;
	
	private float _lockInputTimeEnd;
	private int _currentIndex;
	
	
	public float _lockInputTime = 0.15f;
	
	private void Awake()
	{
		_lockInputTimeEnd = 0;
		// An empty list lets UpdateIndex run safely before Start fills it.
		_textList = new string[0];
	}
	
	private void Start()
	{
		// Strings are read from _lidList once, in Start.
		if(_lidList != null && _lidList.Length > 0){
			_textList = new string[_lidList.Length];
		for(int i = 0; i != _lidList.Length;++i){
				_textList[i] = LocalString.GetStringForID(_lidList[i]);
			}
		}
		UpdateIndex();
	}
	
	private void Update()
	{
		
	}
	
	
	
	public int currentIndex{
		get{
			return _currentIndex;
		}
		set{
			_currentIndex = value;
			// The index is not range-checked; UpdateIndex ignores out-of-range values and keeps
			// the old text.
			UpdateIndex();
		}
	}
	
	private void UpdateIndex()
	{
		if(_currentIndex > -1 && _currentIndex < _textList.Length){
			if(_text != null){
				_text.text = _textList[_currentIndex];
			}
			if(_textMesh != null){
				_textMesh.text = _textList[_currentIndex];
			}
		}	
	}
	
	public void SelectLeft()
	{
		_currentIndex--;
		// Wraps 0 to the last index: with 3 strings, 0 goes to 2.
		if(_currentIndex < 0){
			_currentIndex = _textList.Length-1;
		}
		UpdateIndex();
	}

	public void SelectRight()
	{
		_currentIndex++;
		// Wraps 3 back to 0; with an empty list the index stays 0 and nothing is drawn.
		if(_currentIndex == _textList.Length){
			_currentIndex = 0;
		}
		UpdateIndex();
	}
	
	public string[] textList{
		get{
			return _textList;
		}
		set{
			_textList = value;
			// A new list always restarts at index 0.
			_currentIndex = 0;
			UpdateIndex();
		}
	}
	
	public override void Input(InputControlService.InputCode inputCode)
	{
		if(_lockInputTimeEnd > Time.realtimeSinceStartup){
			return;
		}
		// The lock starts before the switch, so every input uses it up.
		_lockInputTimeEnd = Time.realtimeSinceStartup + _lockInputTime;
		switch(inputCode){
			case InputControlService.InputCode.Left: SelectLeft(); break;
			case InputControlService.InputCode.Right: SelectRight(); break;
			case InputControlService.InputCode.Up: break;
			case InputControlService.InputCode.Down: break;
            case InputControlService.InputCode.None: return;			
		}
	}
}
