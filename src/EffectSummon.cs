/*
 * After the base spawn, copies the master's level, equipment and genius attack values to the
 * spawned UnityAI and points its SummonObject back at the master. Nothing more happens if no
 * UnityAI was spawned.
 */
using UnityEngine;

// class name HashTestName  ―― Summon
public class EffectSummon : EffectBase
{
    public void CreateEffect(UnityAI masterUnityAi, GameStruct.EffectUnit effectData)
    {
        base.CreateEffect(masterUnityAi, effectData);
        if (effectUnityAI != null)
        {
            effectUnityAI.levelAttack = masterUnityAi.levelAttack;
            effectUnityAI.equipAttack = masterUnityAi.equipAttack;
            effectUnityAI.geniusAttack = masterUnityAi.geniusAttack;
            SummonObject obj = effectUnityAI.GetComponent<SummonObject>();
            if (obj != null)
            {
                obj._masterAi = masterUnityAi;
            }
        }
    }
}
