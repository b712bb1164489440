using UnityEngine;

/// <summary>
/// No behaviour here.
/// </summary>
public class XSLB新手礼包 : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
