/*
 * Adjusts facing relative to the AI that collided with the running AI, taking the mode from
 * parameter 0. Mode 0 turns toward the other role, mode 1 turns away, mode 2 copies its facing,
 * and mode 3 flips the other role's own facing. Other values change nothing.
 */
using SLua;
using UnityEngine;
using LuaInterface;

//碰撞对象设置方向
[CallGenerate.SLua.Outside]
public class UAiSetFaceForColliderOther : UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        int target = (int)parameter[0];
        // The collider is resolved through its acetes to the body currently owning it, so a
        // shapeshifted or respawned role is used instead of a stale one.
        UnityAI triggerOne = GetColliderOtherUnityAI(unityAI, groupParameter);
        if (triggerOne != null)
        {
            triggerOne = triggerOne.unityAiAcetes.unityAI;
            if (triggerOne != null)
            {
                switch (target)
                {
                    case 0:
                        {
                            // Only the x position is compared; with equal x, mode 0 faces right
                            // and mode 1 faces left.
                            if (unityAI.transform.position.x > triggerOne.transform.position.x)
                            {
                                unityAI.face = GameEnum.Face.FaceLeft;
                            }
                            else
                            {
                                unityAI.face = GameEnum.Face.FaceRight;
                            }

                            break;
                        }
                    case 1:
                        {
                            if (unityAI.transform.position.x > triggerOne.transform.position.x)
                            {
                                unityAI.face = GameEnum.Face.FaceRight;
                            }
                            else
                            {
                                unityAI.face = GameEnum.Face.FaceLeft;
                            }
                            break;
                        }
                    case 2:
                        {
                            unityAI.face = triggerOne.face;
                            break;
                        }
                    // This mode changes the other role rather than the running AI.
                    case 3:
                        {
                            if (triggerOne.face == GameEnum.Face.FaceLeft)
                            {
                                triggerOne.face = GameEnum.Face.FaceRight;
                            }
                            else
                            {
                                triggerOne.face = GameEnum.Face.FaceLeft;
                            }
                            break;
                        }
                }
            }
        }
        return UAiEventState.ExitEvent;
    }

    /// <summary>
    /// Also ends at once on re-entry, so the event never waits.
    /// </summary>
    public override UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime)
    {
        return UAiEventState.ExitEvent;
    }
}
