/*
 * Sets the gravitation speed from the first parameter before resuming gravitation on the AI, then
 * exits.
 */
using UnityEngine;

public class UAiResumeGravitation : UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
		float gSpeed = (float)parameter [0];

		unityAI.SetGravitationSpeed (gSpeed);

        unityAI.ResumeGravitation();

        return UAiEventState.ExitEvent;
	}
}
