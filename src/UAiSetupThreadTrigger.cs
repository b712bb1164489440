/*
 * Registers a trigger power on this AI for a given trigger, once for each channel bit set in a
 * mask. The trigger, power type, finish mode, mask and thread id are read from the parameter slots
 * named by the Index enum; a thread id of -1 means the current thread.
 */
using SLua;
using UnityEngine;
using System;
using LuaInterface;


[CallGenerate.SLua.Outside]
public class UAiSetupThreadTrigger : UnityAIEvent
{
    /// <summary>
    /// Names the parameter slots read by FirstUpdate.
    /// </summary>
    public enum Index
    {
        TriggerType = 0,
        TPType = 1,
        TPFinish = 2,
        channel = 3,
        threadId = 4,

    }

    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        ThreadDefine.Trigger tg = (ThreadDefine.Trigger)((int)parameter[(int)Index.TriggerType]);
        TriggerPower.TPowerType tPowerType = (TriggerPower.TPowerType)((int)parameter[(int)Index.TPType]);
        TriggerPower.TPowerFinish tPowerFinish = (TriggerPower.TPowerFinish)((int)parameter[(int)Index.TPFinish]);
        int threadId = (int)parameter[(int)Index.threadId];
        int channelBin = (int)parameter[(int)Index.channel];
        // -1 selects the thread running this event.
        if(threadId ==-1)
        {
            threadId = threadRealTime.threadID;
        }
        // Tests bits 1 through 31 and stops at the first power of two above the mask. Bit i
        // registers channel i-1, so a mask of 6 (bits 1 and 2) gives channels 0 and 1, and bit 0
        // is never read.
        for (int i = 1; i != 32; ++i)
        {
            int channelBinTemp = 1 << i;
            if(channelBinTemp > channelBin)
            {
                break;
            }
            if ((channelBin & channelBinTemp) != 0)
            {
                TriggerPower.TPowerDataUnit data = new TriggerPower.TPowerDataUnit();
                data.tPowerType = tPowerType;
                data.tPowerFinish = tPowerFinish;
                data.threadId = threadId;
                data.channel = i-1;
                // Each matching channel gets its own new data unit.
                unityAI.SetTriggerPower(tg, data);
            }
        }


        return UAiEventState.ExitEvent;

    }


}
