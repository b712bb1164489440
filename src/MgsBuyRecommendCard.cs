using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One price and icon slot, filled in by MgsBuyRecommend.
/// </summary>
public class MgsBuyRecommendCard : MonoBehaviour {

	public Text		_cap;
	public  Image	_view;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
