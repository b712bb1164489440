/*
 * Handles a catch collision: the other party of a trigger-box collision is attached to a
 * CatchManage component on a parent object, then the event waits a set time before handing off to
 * IpCtrlThen. FirstUpdate reads the parent, delay and capacity from parameter, turns the delay
 * into an absolute deadline on unityAI.sceneNodeTime, and keeps both lists for ReUpdate. ReUpdate
 * returns FrameRender each frame until the deadline passes, then delegates.
 */
using UnityEngine;

/// <summary>
/// 碰撞抓取事件
/// </summary>
public class UAiCollideCatch : UnityAiIndicatorElse
{
    private float _waitTime;
    private int _catchNum;
    private CatchManage _catchManage;

    private DataList _parameter;
    private DataList _groupParameter;

    public UAiCollideCatch()
    {
    }

    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        GameObject catchParent = (GameObject)parameter[0];
        // The deadline is absolute. For example, sceneNodeTime 10 with parameter[1] 1.5 gives
        // 11.5.
        _waitTime = unityAI.sceneNodeTime + (float)parameter[1];
        _catchNum = (int)parameter[2];

        // Kept because ReUpdate has no parameter lists of its own, yet it must pass them to
        // IpCtrlThen.
        _parameter = parameter;
        _groupParameter = groupParameter;

        if (catchParent == null)
        {
            return UAiEventState.ExitEvent;
        }

        TriggerBox triggerBox = (Object)groupParameter[1] as TriggerBox;
        if (triggerBox == null)
        {
            return UAiEventState.ExitEvent;
        }

        UnityAI targetUnityAI = triggerBox.GetUnityAI();
        if (targetUnityAI == null)
        {
            return UAiEventState.ExitEvent;
        }

        _catchManage = catchParent.GetComponent<CatchManage>();
        if (_catchManage == null)
        {
            _catchManage = catchParent.gameObject.AddComponent<CatchManage>();
        }

        // A target is added only while there is room and it is not already held. For example,
        // _catchNum 2 with catchCount already 2 ends the event.
        if (_catchManage.catchCount < _catchNum && _catchManage.FindCatch(targetUnityAI) == null)
        {
            _catchManage.AddCatch(catchParent.transform, targetUnityAI, groupParameter);
            // ReUpdate runs at once, so a delay of zero hands off in the same step.
            return ReUpdate(unityAI, threadRealTime);
        }
        else
        {
            return UAiEventState.ExitEvent;
        }
    }

    public override UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime)
    {
        if (unityAI.sceneNodeTime >= _waitTime)
        {
            return IpCtrlThen(unityAI, threadRealTime, _parameter, _groupParameter);
        }
        return UAiEventState.FrameRender;
    }
}
