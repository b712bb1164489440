using UnityEngine;

public class RoleEffectLink : MonoBehaviour {
    public Camera _camera;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
