/*
 * Shows a toolbar prompt from either a localization id or a literal format and rebuilds it when
 * the language hash changes. SetInfo remembers which form was given so Update can re-render it in
 * the new language.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputPrompt : MonoBehaviour {
	public ToolbarUI _toolbarUI;
	private string _stringFormat;
	private int _lid;
	private int _lastLangHash = 0;
	private bool _isLid = false;
	void Start()
	{

	}
	
	void Update()
	{
		// With _lastLangHash starting at 0, the first Update re-renders whenever the hash is
		// nonzero.
		if(_lastLangHash != LocalString.currLanguagesHash){
			_lastLangHash = LocalString.currLanguagesHash;
			if(_isLid){
				SetInfo(_lid);
			}else{
				SetInfoBase(_stringFormat);
			}
		}
	}

	public void SetInfo(int lid)
	{
		_isLid = true;
		_lid = lid;
		string tempS = LocalString.GetStringForID(lid);
		SetInfoBase(tempS);
	}
	
	public void SetInfo(string format)
	{	
		_isLid = false;
		_stringFormat = format;
		SetInfoBase(format);
	}
	
	private void SetInfoBase(string format)
	{
		// A null or empty format clears the toolbar and leaves _lastLangHash unchanged.
		if(format == null || format.Equals("")){
			_toolbarUI._stringFormat = "";
			_toolbarUI.Clear();
			return;
		}
		
		_lastLangHash = LocalString.currLanguagesHash;
		_toolbarUI._stringFormat = format;
		_toolbarUI.CreateUI();
	}
}
