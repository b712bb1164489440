/*
 * Saves the groups of game data selected by the bit flags in parameter 0.
 */
using UnityEngine;

//---------------------------------------------------
// 存档
//---------------------------------------------------
public class UAiGameSave:UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        // Bit 1 saves player data, 2 monster data, 4 scene data and 8 slot info, each checked
        // independently in that order. A value of 5 saves player and scene data; 0 saves nothing.
        int save = (int)parameter[0];
        if ((save & 1) != 0)
        {
            GameDataSave.currPlayerData.Save();
        }
        if ((save & 2) != 0)
        {
            GameDataSave.currMonsterData.Save();
        }
        if ((save & 4) != 0)
        {
            GameDataSave.currSceneData.Save();
        }
        if ((save & 8) != 0)
        {
            GameDataSave.currSlotInfo.Save();
        }
        return UAiEventState.ExitEvent;
    }
}
