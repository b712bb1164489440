/*
 * Calls GameDataSave.SaveAll once and ends in the same update.
 */
using UnityEngine;

public class UAiArchiveSave : UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        GameDataSave.SaveAll();
        return UAiEventState.ExitEvent;
    }
    
}
