/*
 * Releases everything held by the CatchManage component on the parent object from parameter[0], if
 * that component exists. The event always ends after this single step.
 */
using UnityEngine;

/// <summary>
/// 碰撞抓取清除事件
/// </summary>
public class UAiCollideCatchClear : UnityAIEvent
{

    public UAiCollideCatchClear()
    {
    }

    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        GameObject catchParent = (GameObject)parameter[0];

        if (catchParent == null)
        {
            return UAiEventState.ExitEvent;
        }

        CatchManage catchManage = catchParent.GetComponent<CatchManage>();
        // No component means nothing was caught, so there is nothing to clear.
        if (catchManage != null)
        {
            catchManage.ClearCatch();
        }
        return UAiEventState.ExitEvent;
    }
}
