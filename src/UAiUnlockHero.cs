/*
 * Unlocks the hero whose sid is parameter[0] and then calls GameDataSave.Rest. If the player's
 * hero attributes already contain that sid, save data is left untouched.
 */
using UnityEngine;

public class UAiUnlockHero : UnityAIEvent {
	
	public override UAiEventState FirstUpdate(UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter)
	{
		int heroSid = (int)parameter[0];

		for(int i=0;i!=GameDataSave.currPlayerData._heroAttributes.Length;i++)
		{
			if(GameDataSave.currPlayerData._heroAttributes[i].sid==heroSid)
			{
				return UAiEventState.ExitEvent;
			}
		}
		GameDataSave.currPlayerData.UlockHero(heroSid);
		GameDataSave.Rest();
		return UAiEventState.ExitEvent;
	}
}
