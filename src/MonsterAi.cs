/*
 * Forwards Unity's Awake, Start, FixedUpdate and Update callbacks to the matching Ai methods of
 * the UnityAI base.
 */
using UnityEngine;

public class MonsterAi : UnityAI
{
    void Awake()
    {
        AiAwake();
    }
    void Start()
    {
        AiStart();
    }

    void FixedUpdate()
    {
        AiFixedUpdate();
    }
    void Update()
    {
        AiUpdate();
    }
}
