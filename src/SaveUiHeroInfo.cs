using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the icon and level text for one hero on a save slot.
/// </summary>
public class SaveUiHeroInfo : MonoBehaviour 
{
    public Image icon;
    public Text lv;
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

}
