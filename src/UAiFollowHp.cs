/*
 * Instantiates the health-bar prefab from parameter 0 under the fight UI and sets its FollowHp to
 * track a transform through the scene camera at the offset in parameter 2.
 */
using UnityEngine;

//---------------------------------------------------
// 生成血条
//---------------------------------------------------
public class UAiFollowHp : UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        GameObject uiPrefab = (GameObject)parameter[0];
        // The prefab must carry FollowHp; otherwise nothing is spawned.
        if (uiPrefab == null || uiPrefab.GetComponent<FollowHp>() == null)
        {
            return UAiEventState.ExitEvent;
        }
        GameObject uiHp = GameObject.Instantiate(uiPrefab) as GameObject;
        // Passing false keeps the prefab's local layout rather than its world position.
        uiHp.transform.SetParent(unityAI.sceneNodeManage.fightUiAi.transform, false);
        FollowHp fhp = uiHp.GetComponent<FollowHp>();
        // An empty parameter 1 makes the bar follow the AI itself.
        if (parameter[1]._objectV == null)
        {
            fhp._root = unityAI.transform;
        }
        else
        {
            fhp._root = (Transform)parameter[1];
        }
        fhp._unityAiAcetes = unityAI.unityAiAcetes;
        fhp._camera = unityAI.sceneNodeManage.sceneCamera.GetComponent<Camera>();
        fhp._offset = (Vector3)parameter[2];
        return UAiEventState.ExitEvent;
    }
}
