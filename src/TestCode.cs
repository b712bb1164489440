/*
 * Logs _id to the console on every physics step.
 */
using UnityEngine;

public class TestCode : MonoBehaviour {

	public int _id = 0;

	void Start () {
	
	}
	
	void FixedUpdate () {
		Debug.Log (_id.ToString ());
	}


}
