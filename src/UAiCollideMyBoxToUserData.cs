/*
 * Stores a reference from this unit's own trigger box in the collision into unityAI.userData under
 * the key parameter[0]. parameter[1] chooses what is stored: 0 is the box's transform, 1 its
 * GameObject, 2 the owning UnityAI's transform, and 3 that UnityAI's GameObject. The event always
 * ends after one step.
 */
using UnityEngine;

/// <summary>
/// 碰撞事件，把自己的碰撞盒资源存到uai的userdata
/// </summary>
public class UAiCollideMyBoxToUserData : UnityAIEvent
{
    public UAiCollideMyBoxToUserData()
    {
    }

    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        int unitDataKey = (int)parameter[0];
        int resourceType = (int)parameter[1];

        if (groupParameter == null)
        {
            return UAiEventState.ExitEvent;
        }

        // The box is taken through GetColliderMyTriggerBox, and a missing box ends the event with
        // nothing stored.
        TriggerBox attackObj = GetColliderMyTriggerBox(unityAI, groupParameter);
        if (attackObj == null)
        {
            return UAiEventState.ExitEvent;
        }

        // Only a key that already exists is overwritten. A missing key, or a resource type outside
        // 0 to 3, stores nothing.
        if (unityAI.userData.ContainsKey(unitDataKey))
        {
            switch (resourceType)
            {
                case 0:
                    {
                        unityAI.userData[unitDataKey] = attackObj.transform;
                    }
                    break;
                case 1:
                    {
                        unityAI.userData[unitDataKey] = attackObj.gameObject;
                    }
                    break;
                case 2:
                    {
                        UnityAI userAi = attackObj.GetUnityAI();
                        // With no owning UnityAI, the value already stored under the key is kept.
                        if (userAi != null)
                        {
                            unityAI.userData[unitDataKey] = userAi.transform;
                        }
                    }
                    break;
                case 3:
                    {
                        UnityAI userAi = attackObj.GetUnityAI();
                        if (userAi != null)
                        {
                            unityAI.userData[unitDataKey] = userAi.gameObject;
                        }
                    }
                    break;
            }
        }

        return UAiEventState.ExitEvent;
    }
}
