/*
 * Passes the persistent data unit with the id in parameter 0 and the AI's user data unit with the
 * id in parameter 1 to DataUnit.Voluation, keyed by the user unit's id.
 */
using UnityEngine;

public class UAiPerdureToUserdata : UnityAIEvent
{
	public override UAiEventState FirstUpdate(UnityAI unityAI,AiThreadRealTime threadRealTime, DataList parameter,DataList groupParameter){
		int perdureId = (int)parameter[0];
		int userId = (int)parameter[1];
		// A persistent slot that is not yet in the current save is first filled with a clone of
		// the global default for that id.
		if(GameDataSave.currPerdureData.GetInputDataUnitNull(perdureId) == null){
			GameDataSave.currPerdureData[perdureId] = GlobalAiBaseData.Instance._perdureData[perdureId].Clone();
		}
		
		
		DataUnit unit0 = unityAI.userData[userId];
		DataUnit unit1 = GameDataSave.currPerdureData[perdureId];
		DataUnit.Voluation (unit0,unit1,unit0._id);
		
		return UAiEventState.ExitEvent;
	}
}
