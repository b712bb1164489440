/*
 * Records one blocking event at the current sceneNodeTime and ends. The first record at a new time
 * sets times to 1 and later records at the same time add 1, so a monitor sees them as one batch.
 */
using UnityEngine;

public class UAiBlockingRecord : UnityAIEvent
{

    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        if (unityAI.lastBlockingMonitor.lastTime != unityAI.sceneNodeTime)
        {
            unityAI.lastBlockingMonitor.lastTime = unityAI.sceneNodeTime;
            unityAI.lastBlockingMonitor.times = 1;
        }
        else
        {
            unityAI.lastBlockingMonitor.times += 1;
        }
        return UAiEventState.ExitEvent;
    }

    public override UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime)
    {
        return UAiEventState.ExitEvent;
    }
}
