using UnityEngine;
using UnityEngine.UI;

public class HeroInfoColorItem : MonoBehaviour {

	[HideInInspector]
	public SelectMenuItem _selectMenuItem;
	public Image _colorImage;
	public GameDataSave.HeroColor _heroColor;

	/// <summary>
	/// Set in Awake so HeroInfoColor can read it in its first Update.
	/// </summary>
	void Awake(){
		_selectMenuItem = GetComponent<SelectMenuItem>();
	}
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
