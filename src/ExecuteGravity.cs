/*
 * Suspends the AI's own gravitation while the base class's gravity motion runs. Gravitation is
 * restored when the motion exits or is interrupted, and an interrupt sets a flag so that a later
 * exit leaves it alone.
 */
using UnityEngine;

public class ExecuteGravity : UnityAiGravity {
    
    private bool _interruptUpdate;

	public override UAiEventState FirstUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
	{
        // Parameter order is time at index 0, then x, y and z at 1 to 3, then the bool at index 4.
        float time = parameter [0];
        bool isoverConditional = parameter[4];
        int xPram = parameter [1];
        int yPram = parameter [2];
        int zPram = parameter [3];

        unityAI.SkipGravitation(true);
        return GravityFirst(unityAI, time, xPram, yPram, zPram, isoverConditional); 
	}

    public override UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime)
    {
        // If the skip flag was cleared in the meantime, it is set again before each step.
        if (!unityAI.GetSkipGravitation())
        {
            unityAI.SkipGravitation(true);
        }
        UAiEventState ret = GravityUpdate(unityAI);
        if (ret == UAiEventState.ExitEvent && !_interruptUpdate)
        {
            unityAI.SkipGravitation(false);
        }
        return ret;
    }

    public override void InterruptUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime)
    {
        _interruptUpdate = true;
        unityAI.SkipGravitation(false);
    }
}
