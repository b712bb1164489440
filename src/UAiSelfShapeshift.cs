/*
 * Replaces the running AI with a shapeshifted body built from the prefab in parameter 0. The new
 * body takes over the shared acetes, fires the Shapeshift trigger and is placed at the Transform
 * in parameter 3 or at the old position, and then the old object is destroyed.
 */
using SLua;
using UnityEngine;
using LuaInterface;

//自身变身
[CallGenerate.SLua.Outside]
public class UAiSelfShapeshift : UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        UnityEngine.GameObject prefab = (UnityEngine.GameObject)parameter[0];
        if (prefab)
        {
            UnityAI ai = ShapeshiftTrack.Create(unityAI, prefab);
            if (ai != null)
            {
                ai.unityAiAcetes = unityAI.unityAiAcetes;
                ai.unityAiAcetes.unityAI = ai;
                // The trigger fires after the acetes is reassigned, so it acts on the new body
                // that the acetes now points to.
                ai.Trigger(GameEnum.TriggerSource.Shapeshift, ThreadDefine.Trigger.Shapeshift, 2, null);
                // The facing is forced to right while the position is assigned, then restored to
                // whatever the new body had before.
                GameEnum.Face backUp = ai.face;
                ai.face = GameEnum.Face.FaceRight;
                //获取坐标设置点
                Transform tf = parameter[3]._objectV as Transform;
                if (tf != null)
                    ai.transform.position = tf.position;
                else
                    ai.transform.position = unityAI.transform.position;
                ai.face = backUp;
                ai.UpdateTirggerBoxLastPos();
            }
            // The old object is destroyed whenever a prefab was given, even when Create returned
            // null.
            GameObject.Destroy(unityAI.gameObject);
        }

        return ReUpdate(unityAI, threadRealTime);
    }

    /// <summary>
    /// The result combines two flags: the event ends, and ClosePrefix is also signalled.
    /// </summary>
    public override UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime)
    {
        return UAiEventState.ExitEvent | UAiEventState.ClosePrefix;
    }
}
