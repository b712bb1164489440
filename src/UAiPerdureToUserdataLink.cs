/*
 * Puts the current save's persistent data unit for the id in parameter 0 into the AI's user data
 * under the same id, removing any existing entry first. A missing slot is first cloned from the
 * global default.
 */
using UnityEngine;

public class UAiPerdureToUserdataLink : UnityAIEvent
{
	public override UAiEventState FirstUpdate(UnityAI unityAI,AiThreadRealTime threadRealTime, DataList parameter,DataList groupParameter){
		int perdureId = (int)parameter[0];
		if(GameDataSave.currPerdureData.GetInputDataUnitNull(perdureId) == null){
			GameDataSave.currPerdureData[perdureId] = GlobalAiBaseData.Instance._perdureData[perdureId].Clone();
		}
		unityAI.userData.RemoveInputDataUnit(perdureId);
		unityAI.userData.AddInputDataUnit(perdureId,GameDataSave.currPerdureData.GetInputDataUnit(perdureId));
		return UAiEventState.ExitEvent;
	}
}
