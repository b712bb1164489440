using UnityEngine;

/// <summary>
/// Component with empty Start and Update; it holds no scene data itself.
/// </summary>
public class SceneData : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	}
}
