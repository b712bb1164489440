/*
 * Registers a tracking group under the Animator.StringToHash of the name in parameter 0, which is
 * the key the other track events look up.
 */
using UnityEngine;

public class UAIExistTrackCustom : UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        int customId = Animator.StringToHash((string)parameter[0]);
        UnityAiAcetes.SetupExistTrackCustom(customId);
        return UAiEventState.ExitEvent;
    }

}
