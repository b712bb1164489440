/*
 * Clears all music through AudioManager and ends immediately.
 */
using UnityEngine;
using System.Xml.Serialization;

/// <summary>
/// 清楚全部音乐（UI构建器）
/// </summary>
public class UAiClearAllMusic : UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        AudioManager.ClearMusic();
        return UAiEventState.ExitEvent;
    }
}
