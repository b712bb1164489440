/*
 * Removes the BoxCollider of the TriggerBox the AI is leaving from its FloorShadow list, so
 * LateUpdate stops raycasting against that floor. If the AI has no FloorShadow, nothing changes.
 */
using UnityEngine;
using System;

public class UAiFloorShadowExit : UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        TriggerBox trigger = (UnityEngine.Object)groupParameter[(int)UAiFloorShadowEnter.ParameIndex.Other] as TriggerBox;
        if (trigger == null)
        {
            return UAiEventState.ExitEvent;
        }
        BoxCollider col = trigger.GetComponent<BoxCollider>();
        UAiFloorShadowEnter.FloorShadow floorShadow = unityAI.GetComponent<UAiFloorShadowEnter.FloorShadow>();
        if (floorShadow != null)
        {
            for (int i = floorShadow._currentFloor.Count - 1; i >= 0; --i)
            {
                if (floorShadow._currentFloor[i] == null)
                {
                    floorShadow._currentFloor.RemoveAt(i);
                    continue;
                }
                // The enter event stores each collider at most once, so stopping at the first
                // match is enough. Null entries met before it are purged.
                if (floorShadow._currentFloor[i].Equals(col))
                {
                    floorShadow._currentFloor.RemoveAt(i);
                    break;
                }
            }
        }
        return UAiEventState.ExitEvent;
    }
}
