/*
 * Fires a trigger on the global AI using the trigger type in parameter 0 and the id in parameter
 * 1. If that call returns false and parameter 2 is true, it fires a fallback trigger from
 * parameters 3 and 4. Both calls receive the whole parameter list.
 */
using UnityEngine;

public class UAiGlobalTrigger : UnityAiIndicator
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        if (!GameGlobal.unityAI.Trigger(GameEnum.TriggerSource.Event,(ThreadDefine.Trigger)(int)parameter[0], (int)parameter[1], parameter))
        {
            if ((bool)parameter[2] == true)
            {
                GameGlobal.unityAI.Trigger(GameEnum.TriggerSource.Event, (ThreadDefine.Trigger)(int)parameter[3], (int)parameter[4], parameter);
            }
        }
        return UAiEventState.ExitEvent;
    }

    /// <summary>
    /// Returning ExitEvent here means the indicator never waits across updates.
    /// </summary>
    public override UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime)
    {
        return UAiEventState.ExitEvent;
    }
}
