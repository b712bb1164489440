/*
 * Holds one TriggerPower table per trigger value and uses it to decide which AI thread, if any,
 * handles a trigger on a channel. The array is created on the first install that needs it, and
 * each slot gets its TriggerPower on first use. GetThreadForPower maps a missing unit to the main
 * thread, gain to the unit's thread, filter to null and free to the main thread. It then applies
 * the unit's finish rule.
 */
using System;

public class TriggerPowerManager
{
    private TriggerPower[] _triggerPowers;

    /// <summary>
    /// The array size is the count of Trigger values and slots are indexed by (int)trigger, so each
    /// trigger's numeric value must be below that count.
    /// </summary>
    private static int s_triggerTypeLength = Enum.GetValues(typeof(ThreadDefine.Trigger)).Length;

    private void AutoCreateTriggerPowerdata()
    {
        if (_triggerPowers == null)
        {
            _triggerPowers = new TriggerPower[s_triggerTypeLength];
        }
    }
    
    public void InstallPower(ThreadDefine.Trigger trigger,TriggerPower.TPowerDataUnit unit)
    {
        // A free unit never creates storage: it is dropped when the array or the trigger's slot
        // does not exist yet, and is installed only into a table that already exists.
        if ((unit.tPowerType == TriggerPower.TPowerType.free) && _triggerPowers == null)
        {
            return;
        }
        else if ((unit.tPowerType == TriggerPower.TPowerType.free) && _triggerPowers[(int)trigger] == null)
        {
            return;
        }

        AutoCreateTriggerPowerdata();

        if (_triggerPowers[(int)trigger] == null)
        {
            _triggerPowers[(int)trigger] = TriggerPower.Create();
            
        }

        _triggerPowers[(int)trigger].InstallPower(unit);
    }

    private TriggerPower GetPower(ThreadDefine.Trigger trigger)
    {
        if(_triggerPowers == null)
        {
            return null;
        }
        return _triggerPowers[(int)trigger];
    }

    public TriggerPower.TPowerDataUnit GetPower(ThreadDefine.Trigger trigger,int channel)
    {
        TriggerPower triggerPower = GetPower(trigger);
        if (triggerPower == null)
        {
            return null;
        }

        TriggerPower.TPowerDataUnit powerUnit = triggerPower.GetChannleForTPowerDataUnit(channel);
        return powerUnit;
    }

    public AiThreadRealTime GetThreadForPower(UnityAI unityAI,ThreadDefine.Trigger trigger, int channel)
    {
        TriggerPower.TPowerDataUnit Unit = GetPower(trigger, channel);
        if (Unit == null)    //--默认
        {
            return unityAI._mainThread;
        }

        //--通过类型返回线程
        AiThreadRealTime tUnit;
        // Gain looks the thread up by the unit's threadId, filter refuses the trigger outright,
        // and free or any other type falls back to the main thread.
        switch (Unit.tPowerType)
        {
            case TriggerPower.TPowerType.gain: tUnit = unityAI.FindThread(Unit.threadId);break;
            case TriggerPower.TPowerType.filter:return null;
            case TriggerPower.TPowerType.free: tUnit = unityAI._mainThread; break;
            default:
                tUnit = unityAI._mainThread;
                break;
        }

        //判断线程有没有关闭
        switch (Unit.tPowerFinish)
        {
            // With threadStopFilter the chosen thread is refused with null once it reports stop;
            // None and threadStopFree return it unchanged.
            case TriggerPower.TPowerFinish.None:
                return tUnit;
            case TriggerPower.TPowerFinish.threadStopFilter:
                if (tUnit.GetThreadState() == AiThreadRealTime.ThreadState.stop)
                {
                    return null;
                }
                break;
        }

        return tUnit;

    }
}
