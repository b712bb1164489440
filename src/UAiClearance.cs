/*
 * Starts battle settlement. It loads and instantiates a prefab from Resources, hands the whole
 * parameter list to its BalanceTrack component, and ends immediately.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;
/// <summary>
/// 战斗结算
/// </summary>
public class UAiClearance : UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        #region android
        UnityEngine.Object objTrack = Resources.Load("android/结算跟踪");
        GameObject trackTemp = UnityEngine.Object.Instantiate(objTrack) as GameObject;
        BalanceTrack balanceTrack = trackTemp.GetComponent<BalanceTrack>();
        balanceTrack.balanceData = parameter;
        #endregion
        return UAiEventState.ExitEvent;
    }
}
