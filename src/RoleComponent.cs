/*
 * Adds a new RoleAnimState component to its GameObject on Awake and keeps a reference to it.
 */
using UnityEngine;

public class RoleComponent : MonoBehaviour {
	
    public RoleAnimState _roleAnimState;

    void Awake()
    {
        _roleAnimState = gameObject.AddComponent<RoleAnimState>();
    }

	// Use this for initialization
	void Start () {
	}
	
}
