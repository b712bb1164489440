/*
 * Spawns a copy of the prefab in parameter 0 at this AI's world position. If the copy has a
 * UnityAI, its HP is set from parameter 1.
 */
using UnityEngine;
using System;

//---------------------------------------------------
// 生成对象
//---------------------------------------------------
public class UAiGenerateAiObject : UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        GameObject obj = (UnityEngine.Object)parameter[0] as GameObject;
        if(obj==null)
        {
            return UAiEventState.ExitEvent;
        }
        GameObject newObj = GameObject.Instantiate(obj);
        // Only the position is copied; the rotation is whatever Instantiate gave the copy.
        Vector3 pos = new Vector3();
        pos.x = unityAI.transform.position.x;
        pos.y = unityAI.transform.position.y;
        pos.z = unityAI.transform.position.z;
        newObj.transform.position = pos;
        UnityAI uniAI = newObj.GetComponent<UnityAI>() as UnityAI;
        // Objects without a UnityAI are still spawned; they just get no HP.
        if (uniAI==null)
        {
            return UAiEventState.ExitEvent;
        }
        uniAI.HP = (int)parameter[1];
        return UAiEventState.ExitEvent;
    }
}
