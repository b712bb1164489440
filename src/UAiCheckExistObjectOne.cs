/*
 * Single-target version of the existence check. FirstUpdate takes parameter 0's UnityAI and
 * continues via IpCtrl at once if the object or its UnityAI is missing. Otherwise it stores the
 * block, HP and hide flags from parameters 1–3 and calls ReUpdate. ReUpdate continues when the
 * target is gone, dead (with HP checking) or inactive (with hide checking), and holds at
 * FrameRender while blocking.
 */
using UnityEngine;
using System.Xml.Serialization;

/// <summary>
/// 阻止其他角色（单个）
/// </summary>
public class UAiCheckExistObjectOne : UnityAiIndicator
{
    public class ExistObjectTrack : MonoBehaviour
    {
        
    }

    private DataList _param;
    private int _num;
    private bool _block;
    private bool _hp;
    private bool _hide;
    private UnityAiAcetes _existObjectTrack;
  
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        GameObject targetObj = (parameter[0] as UnityObjectData).obj;
        if (targetObj == null)
        {
            return IpCtrl(unityAI, threadRealTime, parameter, null);
        }
        UnityAI targetUnityAI = targetObj.GetComponent<UnityAI>();
        if (targetUnityAI == null)
        {
            return IpCtrl(unityAI, threadRealTime, parameter, null);
        }

        _block = ((BoolData)parameter[1]).Value;
        _hp = ((BoolData)parameter[2]).Value;
        _hide = ((BoolData)parameter[3]).Value;
        _existObjectTrack = targetUnityAI.unityAiAcetes;
        _param = parameter;
        return ReUpdate(unityAI, threadRealTime);
    }

    public override UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime)
    {
        bool removeObj = false;
        if (_existObjectTrack == null)
        {
            removeObj = true;
        }
        else
        {
            UnityAI acetesUnityAI = _existObjectTrack.unityAI;
            if (acetesUnityAI != null)
            {
                if (_hp && acetesUnityAI.HP <= 0)
                {
                    removeObj = true;
                }
                if (_hide && !acetesUnityAI.gameObject.activeSelf)
                {
                    removeObj = true;
                }
            }
            else
            {
                removeObj = true;
            }
        }
        if (removeObj)
        {
            return IpCtrl(unityAI, threadRealTime, _param, null);
        }
        // When the target still counts as present and blocking is off, the result is the same
        // IpCtrl call as when it is gone.
        if (_block)
        {
            return UAiEventState.FrameRender;
        }
        return IpCtrl(unityAI, threadRealTime, _param, null);
    }
}
