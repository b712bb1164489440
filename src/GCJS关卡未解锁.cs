/*
 * Sets the assigned Text component's text through SetText.
 */
using UnityEngine;
using UnityEngine.UI;

public class GCJS关卡未解锁 : MonoBehaviour {

	// Use this for initialization
	public Text _tex;
	public GCJS关卡未解锁()
	{
	
	
	}

	public void SetText( string txt)
	{
		_tex.text = txt;
	}




}
