/*
 * Two-branch indicator: the first update always takes the then branch at slots -1 to -3, while
 * IpCtrlElse reads an alternative branch further back.
 */
using UnityEngine;

public class UnityAiIndicatorElse : UnityAiIndicator
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        return IpCtrlThen(unityAI, threadRealTime, parameter, groupParameter);
    }
    public UAiEventState IpCtrlThen(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        return IpCtrl(unityAI, threadRealTime, parameter, groupParameter);
    }
    /// <summary>
    /// The else branch is stored at slots -4, -5 and -6, directly after the then branch's three
    /// slots.
    /// </summary>
    public UAiEventState IpCtrlElse(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        int off = 4;
        IPtype ipType = (IPtype)(int)parameter[-off];
        int value = (int)parameter[-off - 1];
        int channle = (int)parameter[-off - 2];
        return IpCtrl(unityAI, threadRealTime, ipType, value, channle, groupParameter);
    }

    public override UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime)
    {
        return UAiEventState.ExitEvent;
    }
}
