/*
 * Keeps, for one trigger, a list of power units keyed by channel, each giving a power type, a
 * finish rule and a thread id. InstallPower removes an existing unit with the same channel before
 * appending the new one, so installing through it leaves at most one unit per channel.
 * GetChannleForTPowerDataUnit finds a channel's unit or returns null, and uninstall drops it.
 * TriggerPowerManager holds one instance per trigger and reads these units to pick the thread a
 * trigger runs on.
 */
using System.Collections.Generic;
using UnityEngine;
//Trigger唯一触发管理器
///<summary>
///Tricker触发器权利管理器
///</summary>
public class TriggerPower
{
    private List<TPowerDataUnit> _tPowerDataUnits;

    /// <summary>
    /// Private, so instances come only from Create.
    /// </summary>
    private TriggerPower()
    {
        _tPowerDataUnits = new List<TPowerDataUnit>();
    }

    public static TriggerPower Create()
    {
        return new TriggerPower();
    }

    public void DeletePower(TPowerDataUnit unit)
    {
        for (int i = _tPowerDataUnits.Count - 1; i > -1; i--)
        {
            if (_tPowerDataUnits[i].channel == unit.channel)
            {
                _tPowerDataUnits.RemoveAt(i);
                break;
            }
        }
        _tPowerDataUnits.Add(unit);
    }

    public void InstallPower(TPowerDataUnit unit)
    {
        // Scanning from the end lets RemoveAt run without shifting the indexes still to be
        // visited, and the break stops after the first match.
        for (int i = _tPowerDataUnits.Count - 1; i>-1;i--)
        {
            if (_tPowerDataUnits[i].channel == unit.channel)
            {
                _tPowerDataUnits.RemoveAt(i);
                break;
            }
        }
        _tPowerDataUnits.Add(unit);
    }

    public TPowerDataUnit GetChannleForTPowerDataUnit(int channele)
    {
        for (int i = _tPowerDataUnits.Count - 1; i > -1; i--)
        {
            if (_tPowerDataUnits[i].channel == channele)
            {
                return _tPowerDataUnits[i];
            }
        }
        // Null means the channel has no unit; TriggerPowerManager treats that as the default
        // main-thread case.
        return null;
    }

    public void uninstall(int channele)
    {
        for (int i = _tPowerDataUnits.Count - 1; i > -1; i--)
        {
            if (_tPowerDataUnits[i].channel == channele)
            {
                _tPowerDataUnits.RemoveAt(i);
                break;
            }
        }
    }


    public struct TPowerData
    {
        public List<TPowerDataUnit> unit;
    }

    public class TPowerDataUnit
    {
        public TPowerType tPowerType;
        public TPowerFinish tPowerFinish;
        public int channel;
        /// <summary>
        /// Read only for the gain type, where TriggerPowerManager passes it to FindThread.
        /// </summary>
        public int threadId;
    }

    public enum TPowerType
    {
        gain,   //线程获得权利 //新权利
        filter, //丢弃新线程 //旧权利
        free    //无限 //新
    }

    public enum TPowerFinish
    {
        None,
        threadStopFilter,   //线程结束并拦截
        threadStopFree,     //释放线程 //新
    }
}
