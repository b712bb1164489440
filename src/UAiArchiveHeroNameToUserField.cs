/*
 * Writes the current save's hero name, found by its sid in PlayerHeroData, into the AI's userData
 * slot given by parameter 0.
 */
using UnityEngine;

public class UAiArchiveHeroNameToUserField : UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        int valueId = (int)parameter[0];
        PlayerHeroData.HeroDefine playerDefine = PlayerHeroData.single.GetHeroDefineForNameSid(GameDataSave.currPlayerData._heroSid);
        unityAI.userData[valueId] = playerDefine.name;
        return UAiEventState.ExitEvent;
    }
}
