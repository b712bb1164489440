/*
 * A component whose only method, CreateEffect, takes a DataList and does nothing.
 */
using UnityEngine;

public class EffectFollow : MonoBehaviour {


    public EffectFollow()
    {
    }

    public void CreateEffect(UnityAI masterUnityAi, DataList effectData)
    {
        
    }
}
