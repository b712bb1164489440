/*
 * An EffectBase subclass that declares its own empty Awake and CreateEffect methods.
 */
using UnityEngine;

public class EffectParabola : EffectBase
{

    public EffectParabola()
    {
    }

    void Awake()
    {
    }

    public void CreateEffect(UnityAI masterUnityAi, GameStruct.EffectUnit effectData)
    {

    }
}
