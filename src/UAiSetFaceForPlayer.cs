/*
 * Adjusts facing relative to the scene's player, using the mode in parameter 0: 0 turns toward the
 * player, 1 turns away, 2 copies the player's facing, and 3 flips the player's facing. Nothing
 * happens when no player is registered or its acetes points to no body.
 */
using SLua;
using UnityEngine;
using LuaInterface;

//主角设置方向
[CallGenerate.SLua.Outside]
public class UAiSetFaceForPlayer : UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        int target = (int)parameter[0];
        UnityAI player = unityAI.sceneNodeManage.scenePlayer;
        if (player != null)
        {
            // Resolves the registered player through its acetes to the body currently in play.
            player = player.unityAiAcetes.unityAI;
            if (player != null)
            {
                switch (target)
                {
                    case 0:
                        {
                            // The comparison uses only x; at equal x, mode 0 chooses FaceRight.
                            if (unityAI.transform.position.x > player.transform.position.x)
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
                            if (unityAI.transform.position.x > player.transform.position.x)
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
                            unityAI.face = player.face;
                            break;
                        }
                    // Only this mode writes to the player rather than to the running AI.
                    case 3:
                        {
                            if (player.face == GameEnum.Face.FaceLeft)
                            {
                                player.face = GameEnum.Face.FaceRight;
                            }
                            else
                            {
                                player.face = GameEnum.Face.FaceLeft;
                            }

                            break;
                        }
                }
            }
        }
        return UAiEventState.ExitEvent;
    }
}
