/*
 * Sets InputAi.disable before calling FightMap.SetBackViewSelect, then ends in the same call.
 */
using UnityEngine;

public class UAiBackViewSelect : UnityAIEvent
{

    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        InputAi.disable = true;

        FightMap.SetBackViewSelect();

        return UAiEventState.ExitEvent;
    }


}
