/*
 * Waits on a set of characters. FirstUpdate gathers the UnityAiAcetes of the objects in parameter
 * slots 0 to n−1, with n taken from slot 1000, then calls ReUpdate at once. Each ReUpdate drops
 * entries that are gone, dead when HP checking (slot 1002) is on, or inactive when hide checking
 * (slot 1003) is on. With blocking (slot 1001) on, the event holds at FrameRender while any
 * remain. Without blocking, or once the set is empty, it continues through IpCtrl with the stored
 * parameters. InterruptUpdate nulls every entry, so a later ReUpdate would drop them all.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// 阻止其他角色
/// </summary>
public class UAiCheckExistObject : UnityAiIndicator
{
    public class ExistObjectTrack : MonoBehaviour
    {

    }

    private DataList _param;
    private int _num;
    private bool _block;
    private bool _hp;
    private bool _hide;
    private List<UnityAiAcetes> _existObjectTracks;
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        _num = ((IntData)parameter[1000]).Value;
        _block = ((BoolData)parameter[1001]).Value;
        _hp = ((BoolData)parameter[1002]).Value;
        _hide = ((BoolData)parameter[1003]).Value;
        _param = parameter;
        _existObjectTracks = new List<UnityAiAcetes>();
        // Empty slots and objects without a UnityAI are skipped, so the list can end up shorter
        // than the requested count.
        for (int i = 0; i != _num; ++i)
        {
            UnityObjectData unityObjectData = _param[i] as UnityObjectData;
            GameObject targetObj = unityObjectData.obj;
            if (targetObj != null)
            {
                UnityAI targetUnityAI = targetObj.GetComponent<UnityAI>();
                if (targetUnityAI != null)
                {
                    _existObjectTracks.Add(targetUnityAI.unityAiAcetes);
                }
            }
        }
        _num = _existObjectTracks.Count;
        return ReUpdate(unityAI, threadRealTime);
    }

    public override UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime)
    {
        // The loop walks backwards so that RemoveAt does not shift entries that have not been
        // checked yet.
        for (int i = _existObjectTracks.Count - 1; i > -1; --i)
        {
            bool removeObj = false;
            if (_existObjectTracks[i] == null)
            {
                removeObj = true;
            }
            else 
            {
                UnityAI acetesUnityAI = _existObjectTracks[i].unityAI;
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
                _existObjectTracks.RemoveAt(i);
                // _num counts only slots that resolved to a UnityAI, so it reaches zero once the
                // list is empty.
                --_num;
            }
        }
        // Without blocking, the very first ReUpdate continues straight away, however many
        // characters remain.
        if (_num != 0 && _block)
        {
            return UAiEventState.FrameRender;
            
        }
        return IpCtrl(unityAI, threadRealTime, _param, null);
    }
    public override void InterruptUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime)
    {
        for (int i = 0; i != _existObjectTracks.Count; ++i)
        {
            _existObjectTracks[i] = null;
        }
    }
}
