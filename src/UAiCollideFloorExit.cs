/*
 * Removes a leaving box from the floor's OnFloorManager components. It tries Up, Down, Right and
 * Left in turn and stops at the first whose ColliderExit returns true. Only leaving the Up manager
 * clears the on-floor flag on the box's UnityAI. Every path ends the event.
 */
using UnityEngine;

/// <summary>
/// 角色碰撞地板退出事件
/// </summary>
public class UAiCollideFloorExit : UnityAIEvent
{
    public enum ParameIndex
    {
        My = 0,
        Other,
    }

    public UAiCollideFloorExit()
    {
    }

    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        TriggerBox my = (Object)groupParameter[(int)ParameIndex.My] as TriggerBox;
        TriggerBox other = (Object)groupParameter[(int)ParameIndex.Other] as TriggerBox;

        OnFloorManagerUp floorExit = my.GetComponent<OnFloorManagerUp>();

        // A missing manager is skipped through short-circuiting. A true result from ColliderExit
        // ends the search, so later managers are not asked.
        if (floorExit != null && floorExit.ColliderExit(other))
        {
            UnityAI targetUnityAI = other.GetUnityAI();
            if (targetUnityAI != null)
            {
                // Only the Up manager's exit clears the flag, matching UAiCollideFloorEnter, which
                // sets it only through OnFloorEnter.
                targetUnityAI.SetOnFloor(false);
            }
            return UAiEventState.ExitEvent;
        }

        OnFloorManagerDown downExit = my.GetComponent<OnFloorManagerDown>();

        if (downExit != null && downExit.ColliderExit(other))
        {
            return UAiEventState.ExitEvent;
        }

        OnFloorManagerRight rightExit = my.GetComponent<OnFloorManagerRight>();

        if (rightExit != null && rightExit.ColliderExit(other))
        {
            return UAiEventState.ExitEvent;
        }

        OnFloorManagerLeft leftExit = my.GetComponent<OnFloorManagerLeft>();

        if (leftExit != null && leftExit.ColliderExit(other))
        {
            return UAiEventState.ExitEvent;
        }

        return UAiEventState.ExitEvent;
    }
}
