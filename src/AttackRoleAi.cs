using UnityEngine;

/// <summary>
/// Component with empty Start and Update; adding it changes no behaviour.
/// </summary>
public class AttackRoleAi : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
