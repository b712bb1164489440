/*
 * Configures a CameraFollwPlayer on this object, adding one if absent, then drives it by calling
 * UpdateCamera on every ReUpdate, including once straight from FirstUpdate. Rest runs before the
 * parameters are assigned, so the values set below are the ones in effect for that first update.
 */
using UnityEngine;

public class UAiCameraFollwPlayer : UnityAIEvent {

    CameraFollwPlayer _cameraFollwPlayer;

    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        _cameraFollwPlayer = unityAI.GetComponent<CameraFollwPlayer>();
        if (_cameraFollwPlayer == null)
        {
            _cameraFollwPlayer = unityAI.gameObject.AddComponent<CameraFollwPlayer>();
        }
        _cameraFollwPlayer.Rest();


        _cameraFollwPlayer.enabled = true;

        _cameraFollwPlayer._offset = (Vector3)parameter[0];
        _cameraFollwPlayer._follwTime = (float)parameter[1];


        // Each border Vector3 packs three values: x is the minimum, y the maximum and z that
        // side's offset. Example: (−5, 5, 1) in slot 2 gives a left border of −5 to 5 with offset
        // 1. Slots 3, 4 and 5 do the same for right, top and bottom.
        Vector3 v3 = (Vector3)parameter[2];

        _cameraFollwPlayer._leftBorder.min = v3.x;
        _cameraFollwPlayer._leftBorder.max = v3.y;
        _cameraFollwPlayer._leftSideOffset = v3.z;


        v3 = (Vector3)parameter[3];

        _cameraFollwPlayer._rightBorder.min = v3.x;
        _cameraFollwPlayer._rightBorder.max = v3.y;
        _cameraFollwPlayer._rightSideOffset = v3.z;

        v3 = (Vector3)parameter[4];

        _cameraFollwPlayer._topBorder.min = v3.x;
        _cameraFollwPlayer._topBorder.max = v3.y;
        _cameraFollwPlayer._topSideOffset = v3.z;

        v3 = (Vector3)parameter[5];

        _cameraFollwPlayer._bottomBorder.min = v3.x;
        _cameraFollwPlayer._bottomBorder.max = v3.y;
        _cameraFollwPlayer._bottomSideOffset = v3.z;

        // Slots 6 to 9 switch off the left, right, top and bottom sides, in that order.
        _cameraFollwPlayer._disableLeft = (bool)parameter[6];
        _cameraFollwPlayer._disableRight = (bool)parameter[7];
        _cameraFollwPlayer._disableTop = (bool)parameter[8];
        _cameraFollwPlayer._disableBottom = (bool)parameter[9];

        return ReUpdate(unityAI, threadRealTime);
    }

    public override UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime)
    {
        _cameraFollwPlayer.UpdateCamera();

        return UAiEventState.Update | UAiEventState.Interrupt | UAiEventState.Back;
    }
}
