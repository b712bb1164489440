/*
 * Forwards Unity's Awake, Start and FixedUpdate callbacks to UnityAI's AiAwake, AiStart and
 * AiFixedUpdate.
 */
using UnityEngine;

public class EffectAi : UnityAI
{
    public EffectAi()
    {

    }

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
}
