/*
 * Makes the real-time thread run its update for this AI at once, then ends as a one-shot event.
 */
using UnityEngine;

//---------------------------------------------------
// 立刻刷新线程
//---------------------------------------------------
public class UAiForceUpdateThread : UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        threadRealTime.UpdateThread(unityAI);
        return UAiEventState.ExitEvent;
    }
}
