/*
 * Forwards Unity's Awake, Start and FixedUpdate calls to the base AI hooks.
 */
using UnityEngine;

public class SceneAi : UnityAI {
    void Awake()
    {
        AiAwake();
    }

	// Use this for initialization
	void Start () {
        AiStart();
	}

    void FixedUpdate()
    {
        AiFixedUpdate();
	}
}
