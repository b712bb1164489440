/*
 * Adjusts facing relative to the scene object in parameter 0, using the mode in parameter 1, once
 * that object's UnityAI has been resolved through its acetes to its current body. Modes 0 to 3
 * turn toward it, turn away, copy its facing, or flip its facing; other values, or an object
 * without a UnityAI, change nothing.
 */
using SLua;
using UnityEngine;
using LuaInterface;

//对象设置方向
[CallGenerate.SLua.Outside]
public class UAiSetFaceForObject : UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        UnityEngine.GameObject prefab = (UnityEngine.GameObject)parameter[0];
        int target = (int)parameter[1];
        if (prefab)
        {
            // The object's own UnityAI is only used to reach its acetes; every comparison uses the
            // body the acetes currently points to.
            UnityAI ai = prefab.GetComponent<UnityAI>();
            if (ai != null)
            {
                ai = ai.unityAiAcetes.unityAI;
                if (ai != null)
                {
                    switch (target)
                    {
                        case 0:
                            {
                                if (unityAI.transform.position.x > ai.transform.position.x)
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
                                // Mode 1 is the inverse of mode 0: if the running AI stands to the
                                // right (greater x), it faces right, away from the object.
                                if (unityAI.transform.position.x > ai.transform.position.x)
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
                                unityAI.face = ai.face;
                                break;
                            }
                        case 3:
                            {
                                // Mode 3 flips the object's facing: any value other than FaceLeft
                                // becomes FaceLeft.
                                if (ai.face == GameEnum.Face.FaceLeft)
                                {
                                    ai.face = GameEnum.Face.FaceRight;
                                }
                                else
                                {
                                    ai.face = GameEnum.Face.FaceLeft;
                                }
                                break;
                            }
                    }
                }
            }
        }
        return UAiEventState.ExitEvent;
    }
}
