/*
 * Increments the _计数 counter of the current player's achievement at index parameter 0, ignoring
 * indexes at or past the end of the array.
 */
using UnityEngine;

public class UAiAchievementCount : UnityAIEvent
{

    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        int id = (int)parameter[0];
        if (id < GameDataSave.currPlayerData._achievementes.Length)
        {
            GameDataSave.currPlayerData._achievementes[id]._计数++;
        }

        return UAiEventState.ExitEvent;
    }

}
