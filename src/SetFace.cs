/*
 * Sets the AI's facing directly from the first parameter, cast to GameEnum.Face, then exits.
 */
using UnityEngine;

public class SetFace : UnityAiIndicator {

	public override UAiEventState FirstUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
	{
        unityAI.face = (GameEnum.Face)(int)parameter[0];
		return UAiEventState.ExitEvent;
	}
}
