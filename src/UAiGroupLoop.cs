/*
 * Calls Loop on the group at the front of the thread's main execute queue, restarting that group,
 * then ends.
 */
using UnityEngine;

//---------------------------------------------------
// 组件重新循环
//---------------------------------------------------
public class UAiGroupLoop : UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        RealTimeGroupExecute exe = threadRealTime.mainExecute.Front();
        exe.Loop();
        return UAiEventState.ExitEvent;
    }
}
