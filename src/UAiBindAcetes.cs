/*
 * Moves the UnityAiAcetes held by the UnityAI of the object in slot 0 over to this UnityAI and
 * gives the source a new one, then ends.
 */
using UnityEngine;

/// <summary>
/// 关联Acetes
/// </summary>
public class UAiBindAcetes : UnityAIEvent
{

    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        // A null object, or one without a UnityAI, leaves everything unchanged.
        GameObject bindGo = (GameObject)parameter[0];
        if (bindGo != null)
        {
            UnityAI bindAi = bindGo.GetComponent<UnityAI>();
            if (bindAi != null)
            {
                unityAI.unityAiAcetes = bindAi.unityAiAcetes;
                // Both back-references are repointed so each UnityAiAcetes refers to the UnityAI
                // now holding it.
                unityAI.unityAiAcetes.unityAI = unityAI;

                bindAi.unityAiAcetes = new UnityAiAcetes();
                bindAi.unityAiAcetes.unityAI = bindAi;
            }

        }

        return UAiEventState.ExitEvent; 
    }

}
