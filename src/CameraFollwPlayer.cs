using UnityEngine;

/// <summary>
/// 场景摄像机跟随主角
/// The scene camera's follow, set up and stepped by UAiCameraFollwPlayer: ViewCameraFollw's
/// borders, offsets and ease, aimed at the scene player, which is looked up again on every step
/// (a shapeshift replaces it). Disabled, it does not move the camera.
/// </summary>
public class CameraFollwPlayer : ViewCameraFollw
{
    public void UpdateCamera()
    {
        if (!enabled)
        {
            return;
        }
        UnityAI unityAI = GetComponent<UnityAI>();
        if (unityAI == null || unityAI.sceneNodeManage == null)
        {
            return;
        }
        UnityAI player = unityAI.sceneNodeManage.scenePlayer;
        _heroObject = (player != null) ? player.gameObject : null;
        base.Update();
    }

    // The engine's per-frame call: only UpdateCamera steps the follow.
    new void Update()
    {
    }
}
