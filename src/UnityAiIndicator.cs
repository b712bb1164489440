/*
 * Base event that redirects an AI thread. It reads a jump type and target from the parameter list
 * and asks AiThreadRealTime to jump or call to that target. Before redirecting, it interrupts the
 * event at the front of the main execution queue, unless that event is this one. The returned
 * state tells the caller how control moved: Jmp or Call on success, ExitGroup to leave the group,
 * and ExitEvent otherwise. Subclasses call IpCtrl from their own updates as the shared branching
 * step.
 */
using UnityEngine;
using System;

public class UnityAiIndicator : UnityAIEvent
{
    /// <summary>
    /// How to redirect: plain or thread jump and call, optionally followed by an immediate
    /// UpdateThread, or leaving the group; None does nothing.
    /// </summary>
    [Serializable]
    public enum IPtype
    {
        None,
        Jmp,
        Call,
        ExitGroup,
        ThreadCall,
        ThreadJmp,
        JmpAndUpdate,
        CallAndUpdate
    }
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        return IpCtrl(unityAI, threadRealTime, parameter, groupParameter);
    }

    /// <summary>
    /// The jump type, target and channel sit at slots -1, -2 and -3 of the parameter list, separate
    /// from the event's own slots.
    /// </summary>
    public UAiEventState IpCtrl(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        IPtype ipType = (IPtype)(int)parameter[-1];
        int value = (int)parameter[-2];
        int channle = (int)parameter[-3];
        return IpCtrl(unityAI, threadRealTime, ipType, value, channle, groupParameter);
    }

    public UAiEventState IpCtrl(UnityAI unityAI, AiThreadRealTime threadRealTime, IPtype ipType, int gIP, int channle, DataList groupParameter)
    {
        switch (ipType)
        {
            case IPtype.None:
                break;
            case IPtype.Jmp:
            case IPtype.ThreadJmp:
                {
                    // The current event on the main queue is interrupted first, skipping this one
                    // so it is not interrupted from inside its own update.
                    var tt = threadRealTime.mainExecute.Front();
                    if (tt != null && tt.currRealTimeEvent != null && Equals(tt.currRealTimeEvent) == false)
                    {
                        tt.currRealTimeEvent.InterruptUpdate(unityAI, threadRealTime);
                    }
                    // Jmp reports Jmp, while ThreadJmp only ends this event; a failed jump falls
                    // through to ExitEvent.
                    if (threadRealTime.Jmp(gIP, groupParameter))
                    {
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
            case IPtype.JmpAndUpdate:
                {
                    var tt = threadRealTime.mainExecute.Front();
                    if (tt != null && tt.currRealTimeEvent != null && Equals(tt.currRealTimeEvent) == false)
                    {
                        tt.currRealTimeEvent.InterruptUpdate(unityAI, threadRealTime);
                    }

                    if (threadRealTime.Jmp(gIP, groupParameter))
                    {
                        // This case is only entered with JmpAndUpdate, so the else branch runs:
                        // the thread is updated straight away and ExitEvent is returned.
                        if (ipType == IPtype.Jmp)
                        {
                            threadRealTime.UpdateThread(unityAI);
                            return UAiEventState.Jmp;
                        }
                        else
                        {
                            threadRealTime.UpdateThread(unityAI);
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
                    // Both Call and ThreadCall report Call when the call succeeds.
                    if (threadRealTime.Call(gIP, groupParameter))
                    {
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
            case IPtype.CallAndUpdate:
                {
                    var tt = threadRealTime.mainExecute.Front();
                    if (tt != null && tt.currRealTimeEvent != null && Equals(tt.currRealTimeEvent) == false)
                    {
                        tt.currRealTimeEvent.InterruptUpdate(unityAI, threadRealTime);
                    }
                    if (threadRealTime.Call(gIP, groupParameter))
                    {
                        // As with JmpAndUpdate, only the else branch can run here: UpdateThread,
                        // then Call.
                        if (ipType == IPtype.Call)
                        {
                            threadRealTime.UpdateThread(unityAI);
                            return UAiEventState.Call;
                        }
                        else
                        {
                            threadRealTime.UpdateThread(unityAI);
                            return UAiEventState.Call;
                        }
                    }
                    break;
                }
            case IPtype.ExitGroup:
                return UAiEventState.ExitGroup;
        }
        // None, or a failed jump or call, ends this event.
        return UAiEventState.ExitEvent;
    }

    /// <summary>
    /// Indicator events do all their work in the first update, so any later update ends them.
    /// </summary>
    public override UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime)
    {
        return UAiEventState.ExitEvent;
    }
}
