/*
 * Forwards Awake, Start and FixedUpdate to the UnityAI base's Ai hooks, with no Update hook.
 */
using UnityEngine;

public class MonsterAiTest : UnityAI {

	void Awake()
    {
        AiAwake();
    }
    void Start()
    {
        AiStart();
    }
	
	void FixedUpdate ()
    {
        AiFixedUpdate();
	}
}
