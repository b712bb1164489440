using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the text label for the respawn choice button.
/// </summary>
public class FH复活选中按钮 : MonoBehaviour {

	// Use this for initialization
	public Text _text;


	public FH复活选中按钮()
	{



	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
