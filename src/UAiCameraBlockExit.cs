/*
 * Reports the same group-slot TriggerBox collider to the scene camera's CameraBlockManage as
 * exited. It does not add the component, so it expects an enter event to have created it.
 */
using UnityEngine;

public class UAiCameraBlockExit : UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        if (unityAI.sceneNodeManage.sceneCamera != null)
        {
            CameraBlockManage cbm = unityAI.sceneNodeManage.sceneCamera.GetComponent<CameraBlockManage>();

            TriggerBox tb = groupParameter[1]._objectV as TriggerBox;

            Collider cd = tb.GetComponent<Collider>();

            cbm.ColliderExit(cd);
        }


        return UAiEventState.ExitEvent;
    }
}
