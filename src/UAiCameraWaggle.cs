/*
 * Starts a camera shake on the running AI, using the integer in parameter 0, and ends at once.
 */
using UnityEngine;
using System.Xml.Serialization;

/// <summary>
/// 摇晃相机
/// </summary>
public class UAiCameraWaggle : UnityAIEvent
{
    #region 新ui系统
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        IntData intDataShowTime = parameter[0] as IntData;
        unityAI.AnimationEvent_CameraWaggle(intDataShowTime.Value);
        return UAiEventState.ExitEvent;
    }
    #endregion
}
