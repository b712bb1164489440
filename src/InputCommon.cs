/*
 * Gets and sets the shared push direction pitch held by PlayerInput.InputManage.
 */
using UnityEngine;

public class InputCommon : MonoBehaviour
{
    public float GetPushDirPitch() { return PlayerInput.InputManage.pushDirPitch; }
    public void SetPushDirPitch(float pitch) { PlayerInput.InputManage.pushDirPitch = pitch; }
}
