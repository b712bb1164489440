/*
 * Checks a named group of tracked objects registered through UnityAiAcetes and branches on how
 * many of them are gone. A track counts as gone when its reference is null. When the matching
 * flags are set, it also counts as gone if its UnityAI has HP at or below zero or an inactive
 * GameObject. Depending on parameter 1, the event calls IpCtrl either while some tracks remain or
 * once none do. The block flag can instead keep the event waiting frame by frame.
 */
using UnityEngine;
using System;

public class UAIExistTrackCalculate : UnityAiIndicator
{
    private int _customId;
    private DataList _param;
    private bool _block;
    private bool _hp;
    private bool _hide;
    private bool _existIsNull;//--true当追踪器释放成功才跳转，false当追踪器不全才跳转

    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        _customId = Animator.StringToHash((string)parameter[0]);

        if ((int)parameter[1] == 0)
        {
            _existIsNull = true;
        }
        else
        {
            _existIsNull = false;
        }

        _param = parameter;
        // Keys 1001 to 1003 hold the block, HP and hidden flags used by each ReUpdate.
        _block = (bool)parameter[1001];
        _hp = (bool)parameter[1002];
        _hide = (bool)parameter[1003];
        return ReUpdate(unityAI, threadRealTime);
    }

    public override UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime)
    {


        UnityAiAcetes.ExistTrackCustom exist = UnityAiAcetes.GetExistTrackCustom(_customId);
        // With no registered group, or a group without a list, the event ends without branching.
        if (exist == null || exist.existTracks == null)
        {
            return UAiEventState.ExitEvent;
        }
        else
        {
            int failCount = 0;
            for (int i = 0; i != exist.existTracks.Count; ++i)
            {
                bool failAdd = false;
                if (exist.existTracks[i] == null)
                {
                    failAdd = true;
                }
                else
                {
                    UnityAI ai = exist.existTracks[i].gameObject.GetComponent<UnityAI>();
                    if (_hp && ai && ai.unityAiAcetes.unityAI.HP <= 0)
                    {
                        failAdd = true;
                    }

                    if (_hide && ai && !ai.unityAiAcetes.unityAI.gameObject.activeSelf)
                    {
                        failAdd = true;
                    }
                }
                if (failAdd)
                {
                    failCount++;
                }
            }

            // An empty list gives failCount 0 equal to Count 0, so it counts as all gone. Example:
            // 3 tracks with one null gives 1 of 3, so some remain, and with block set the event
            // returns FrameRender and checks again on its next ReUpdate.
            if (failCount != exist.existTracks.Count)
            {
                if (_block)
                {
                    return UAiEventState.FrameRender;
                }
                else if (!_existIsNull)
                {
                    return IpCtrl(unityAI, threadRealTime, _param, null);
                }
            }
            else if (_existIsNull)
            {
                return IpCtrl(unityAI, threadRealTime, _param, null);
            }
        }
        return UAiEventState.ExitEvent;
    }
}
