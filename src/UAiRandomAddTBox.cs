/*
 * Adds the amount given as the first parameter to both the saved player's gift total and the
 * current scene settlement's gift count, then exits.
 */
using UnityEngine;

public class UAiRandomAddTBox : UnityAIEvent
{
    /// <summary>
    /// 随机增加逻辑
    /// </summary>
	public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
		int gift = (int)parameter [0];
		
		GameDataSave.currPlayerData._gift+= gift;

		GameRuntime.Instance.sceneSettlement.gift += gift;

        return UAiEventState.ExitEvent;
	}
}
