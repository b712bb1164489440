/*
 * Redirects an AI thread like the indicator base, but always runs UpdateThread right after a
 * successful jump or call, so the new target starts executing in the same tick. Its IPtype has no
 * AndUpdate members because the update is always forced.
 */
using UnityEngine;
using System;

public class UnityAiIndicatorForceUpdate : UnityAIEvent
{
    [Serializable]
    public enum IPtype
    {
        None,
        Jmp,
        Call,
        ExitGroup,
        ThreadCall,
        ThreadJmp,
    }
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        return IpCtrl(unityAI, threadRealTime, parameter, groupParameter);
    }

    public UAiEventState IpCtrl(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        IPtype ipType = (IPtype)(int)parameter[-1];
        int value = (int)parameter[-2];
        int channle = (int)parameter[-3];
        return IpCtrl(unityAI, threadRealTime, ipType, value, channle, groupParameter);
    }
    /// <summary>
    /// The front event on the main queue is interrupted first, unless it is this one; a failed jump
    /// or call falls through to ExitEvent.
    /// </summary>
    public UAiEventState IpCtrl(UnityAI unityAI, AiThreadRealTime threadRealTime, IPtype ipType, int gIP, int channle, DataList groupParameter)
    {
        switch (ipType)
        {
            case IPtype.None:
                break;
            case IPtype.Jmp:
            case IPtype.ThreadJmp:
                {
                    var tt = threadRealTime.mainExecute.Front();
                    if (tt != null && tt.currRealTimeEvent != null && Equals(tt.currRealTimeEvent) == false)
                    {
                        tt.currRealTimeEvent.InterruptUpdate(unityAI, threadRealTime);
                    }
                    if (threadRealTime.Jmp(gIP, groupParameter))
                    {
                        // The thread is updated before the result is returned; Jmp then reports
                        // Jmp, and ThreadJmp just ends this event.
                        threadRealTime.UpdateThread(unityAI);
                        if (ipType == IPtype.Jmp)
                        {
                            return UAiEventState.Jmp;
                        }
                        else
                        {
                            return UAiEventState.ExitEvent;
                        }
                    }
                    break;
                }
            case IPtype.Call:
            case IPtype.ThreadCall:
                {
                    var tt = threadRealTime.mainExecute.Front();
                    if (tt != null && tt.currRealTimeEvent != null && Equals(tt.currRealTimeEvent) == false)
                    {
                        tt.currRealTimeEvent.InterruptUpdate(unityAI, threadRealTime);
                    }
                    if (threadRealTime.Call(gIP, groupParameter))
                    {
                        // Call and ThreadCall both report Call after the forced update.
                        threadRealTime.UpdateThread(unityAI);
                        if (ipType == IPtype.Call)
                        {
                            return UAiEventState.Call;
                        }
                        else
                        {
                            return UAiEventState.Call;
                        }
                    }
                    break;
                }
            case IPtype.ExitGroup:
                return UAiEventState.ExitGroup;
        }
        return UAiEventState.ExitEvent;
    }

    public override UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime)
    {
        return UAiEventState.ExitEvent;
    }
}
