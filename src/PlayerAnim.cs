/*
 * Declares a MonoBehaviour whose Start and Update hooks have empty bodies.
 */
using UnityEngine;

public class PlayerAnim : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
