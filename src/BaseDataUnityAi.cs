/*
 * Applies parameters 0–2 as a value operation on the AI's base data, then exits.
 */
using UnityEngine;

public class BaseDataUnityAi : UnityAIEvent
{
	public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
	{
		DataListValueOp(unityAI.baseData, parameter, 0, 1, 2, unityAI);
		return UAiEventState.ExitEvent;
	}
}
