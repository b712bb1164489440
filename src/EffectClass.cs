/*
 * Picks the EffectBase subclass for an effect from the numeric _classHash, adds it to the master's
 * GameObject and runs CreateEffect at once, before Unity calls that component's Start.
 */
using UnityEngine;

public class EffectClass {

    
    public static EffectBase PlayEffect(UnityAI masterUnityAi, GameStruct.EffectUnit effectUnit)
    {
        switch (effectUnit._classHash)
        {
            case 907725886:
                EffectGeneral temp907725886 =
                    masterUnityAi.gameObject.AddComponent<EffectGeneral>();
                temp907725886.CreateEffect(masterUnityAi, effectUnit);
                return temp907725886;
            case 1891810224:
                EffectParabola temp1891810224 =
                    masterUnityAi.gameObject.AddComponent<EffectParabola>();
                temp1891810224.CreateEffect(masterUnityAi, effectUnit);
                return temp1891810224;
            case -752265824:
                EffectShot temp752265824 =
                    (EffectShot)masterUnityAi.gameObject.AddComponent<EffectShot>();
                temp752265824.CreateEffect(masterUnityAi, effectUnit);
                return temp752265824;
            case -1656823756:
                // The variable's declared type selects EffectSummon's own CreateEffect, which also
                // copies the master's attack values.
                EffectSummon temp1656823756 =
                    (EffectSummon)masterUnityAi.gameObject.AddComponent<EffectSummon>();
                temp1656823756.CreateEffect(masterUnityAi, effectUnit);
                return temp1656823756;
            // An unknown hash is logged, and null is returned without adding any component.
            default: Debug.Log("Error:" + effectUnit._classHash); break;
        }
        return null;
    }
}
