/*
 * Configures the tracking values of a CameraFollwPlayer2 on this object, adding one if absent, and
 * enables it. Unlike UAiCameraFollwPlayer, its ReUpdate makes no camera call and only keeps the
 * event active. Interrupting the event disables the component.
 */
using UnityEngine;

public class UAiCameraFollwPlayer2 : UnityAIEvent
{
    CameraFollwPlayer2 _cameraFollwPlayer;

    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        _cameraFollwPlayer = unityAI.GetComponent<CameraFollwPlayer2>();
        if (_cameraFollwPlayer == null)
        {
            _cameraFollwPlayer = unityAI.gameObject.AddComponent<CameraFollwPlayer2>();
        }

        _cameraFollwPlayer.Rest();
        _cameraFollwPlayer.enabled = true;

        // Slot 0 is the offset and slots 1–4 the top, right, bottom and left values. Slot 5 is the
        // track speed, and slots 6–9 the left, right, top and bottom disable flags.
        _cameraFollwPlayer._trackRealTime.offset = (Vector3)parameter[0];
        _cameraFollwPlayer._trackRealTime.topSide = (float)parameter[1];
        _cameraFollwPlayer._trackRealTime.rightSide = (float)parameter[2];
        _cameraFollwPlayer._trackRealTime.bottomSide = (float)parameter[3];
        _cameraFollwPlayer._trackRealTime.leftSide = (float)parameter[4];
        _cameraFollwPlayer._trackRealTime.trackSpeed = (float)parameter[5];
        _cameraFollwPlayer._trackRealTime.disableLeft = (bool)parameter[6];
        _cameraFollwPlayer._trackRealTime.disableRight = (bool)parameter[7];
        _cameraFollwPlayer._trackRealTime.disableTop = (bool)parameter[8];
        _cameraFollwPlayer._trackRealTime.disableBottom = (bool)parameter[9];

        return ReUpdate(unityAI, threadRealTime);
    }

    public override UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime)
    {
        return UAiEventState.Update | UAiEventState.Interrupt | UAiEventState.Back;
    }

    public override void InterruptUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime)
    {
        _cameraFollwPlayer.enabled = false;
    }
}
