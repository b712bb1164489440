/*
 * Locks the object's x to its Start value every physics step, then has UnityAI update its trigger
 * box's last position.
 */
using UnityEngine;

public class DisableX : MonoBehaviour {

	// Use this for initialization
	float _x;
	void Start () {
	
		_x = transform.position.x;

	}
	void FixedUpdate () {
	
		transform.position = new Vector3 (_x, transform.position.y, transform.position.z);
		GetComponent<UnityAI> ().UpdateTirggerBoxLastPos ();

	}
}
