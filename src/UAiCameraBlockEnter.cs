/*
 * Reports the collider of the TriggerBox in group-parameter slot 1 to the scene camera's
 * CameraBlockManage as entered. Does nothing without a scene camera, and ends in the same call.
 */
using UnityEngine;

public class UAiCameraBlockEnter : UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        if (unityAI.sceneNodeManage.sceneCamera != null)
        {
            CameraBlockManage cbm = unityAI.sceneNodeManage.sceneCamera.GetComponent<CameraBlockManage>();
            if (cbm == null)
            {
                // Adding the component here is what lets the exit event find it later.
                cbm = unityAI.sceneNodeManage.sceneCamera.gameObject.AddComponent<CameraBlockManage>();
            }

            TriggerBox tb = groupParameter[1]._objectV as TriggerBox;

            Collider cd = tb.GetComponent<Collider>();

            cbm.ColliderEnter(cd);
        }

        
        return UAiEventState.ExitEvent;
    }
}
