/*
 * Like UAiFollowHp, it spawns a health bar under the fight UI. It also tolerates a missing scene
 * camera, sets _updateEvent on the FollowHp, and shifts the offset from parameter 2 by a random
 * amount per axis, with the ranges taken from parameter 3.
 */
using UnityEngine;
using System;

//---------------------------------------------------
// 生成血条
//---------------------------------------------------
public class UAiFollowHp2 : UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        GameObject uiPrefab = (GameObject)parameter[0];
        if(uiPrefab==null || uiPrefab.GetComponent<FollowHp>()==null)
        {
            return UAiEventState.ExitEvent;
        }
        GameObject uiHp = GameObject.Instantiate(uiPrefab) as GameObject;
        uiHp.transform.SetParent(unityAI.sceneNodeManage.fightUiAi.transform, false);
        FollowHp fhp = uiHp.GetComponent<FollowHp>();
        if(parameter[1]._objectV==null)
        {
            fhp._root = unityAI.transform;
        }
        else
        {
            fhp._root = (Transform)parameter[1];
        }
        fhp._unityAiAcetes = unityAI.unityAiAcetes;

		// With no scene camera, _camera is left as the prefab had it.
		if( unityAI.sceneNodeManage.sceneCamera != null )
		{
        	fhp._camera = unityAI.sceneNodeManage.sceneCamera.GetComponent<Camera>();
		}

        fhp._updateEvent = true;
        Vector3 offset = (Vector3)parameter[2];
        
        Vector3 rand = (Vector3)parameter[3];

        // Each non-zero axis of rand adds Random.Range(0, rand) to that axis. For example, offset
        // (0, 1.5, 0) and rand (0.4, 0, 0) give an x between 0 and 0.4 and a y of exactly 1.5.
        if (rand.x != 0)
        {
            offset.x += UnityEngine.Random.Range(0, rand.x);
        }

        if (rand.y != 0)
        {
            offset.y += UnityEngine.Random.Range(0, rand.y);
        }

        if (rand.z != 0)
        {
            offset.z += UnityEngine.Random.Range(0, rand.z);
        }

        fhp._offset = offset;
        return UAiEventState.ExitEvent;
    }
}
