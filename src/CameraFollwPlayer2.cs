using System;
using UnityEngine;

/// <summary>
/// 场景摄像机跟随主角（自动）
/// Set up by UAiCameraFollwPlayer2 and then runs on its own every physics step while enabled: the
/// scene player plus offset may stray from the camera up to the side distances (world units);
/// beyond them the camera moves after it at trackSpeed units per second (0 or less: at once),
/// never toward a disabled side nor toward a side its CameraBlockManage reports blocked.
/// </summary>
public class CameraFollwPlayer2 : MonoBehaviour
{
    [Serializable]
    public class TrackRealTime
    {
        public Vector3 offset;
        public float topSide;
        public float rightSide;
        public float bottomSide;
        public float leftSide;
        public float trackSpeed;
        public bool disableLeft;
        public bool disableRight;
        public bool disableTop;
        public bool disableBottom;
    }

    public TrackRealTime _trackRealTime = new TrackRealTime();

    /// <summary>
    /// Forgets the previous settings.
    /// </summary>
    public void Rest()
    {
        _trackRealTime = new TrackRealTime();
    }

    void FixedUpdate()
    {
        UnityAI unityAI = GetComponent<UnityAI>();
        if (unityAI == null || unityAI.sceneNodeManage == null)
        {
            return;
        }
        UnityAI player = unityAI.sceneNodeManage.scenePlayer;
        if (player == null)
        {
            return;
        }
        Vector3 target = player.transform.position + _trackRealTime.offset;
        Vector3 pos = transform.position;

        float moveX = 0;
        float moveY = 0;
        if (target.x - pos.x > _trackRealTime.rightSide)
        {
            moveX = target.x - pos.x - _trackRealTime.rightSide;
        }
        if (pos.x - target.x > _trackRealTime.leftSide)
        {
            moveX = target.x - pos.x + _trackRealTime.leftSide;
        }
        if (target.y - pos.y > _trackRealTime.topSide)
        {
            moveY = target.y - pos.y - _trackRealTime.topSide;
        }
        if (pos.y - target.y > _trackRealTime.bottomSide)
        {
            moveY = target.y - pos.y + _trackRealTime.bottomSide;
        }

        if (_trackRealTime.trackSpeed > 0)
        {
            float step = _trackRealTime.trackSpeed * Time.fixedDeltaTime;
            moveX = Mathf.Clamp(moveX, -step, step);
            moveY = Mathf.Clamp(moveY, -step, step);
        }

        CameraBlockManage camerBlock = GetComponent<CameraBlockManage>();
        if (moveX < 0 && (_trackRealTime.disableLeft || (camerBlock != null && camerBlock.TestBlock(CameraBlockManage.BlockDir.Left))))
        {
            moveX = 0;
        }
        if (moveX > 0 && (_trackRealTime.disableRight || (camerBlock != null && camerBlock.TestBlock(CameraBlockManage.BlockDir.Right))))
        {
            moveX = 0;
        }
        if (moveY < 0 && (_trackRealTime.disableBottom || (camerBlock != null && camerBlock.TestBlock(CameraBlockManage.BlockDir.Down))))
        {
            moveY = 0;
        }
        if (moveY > 0 && (_trackRealTime.disableTop || (camerBlock != null && camerBlock.TestBlock(CameraBlockManage.BlockDir.Up))))
        {
            moveY = 0;
        }

        if (moveX != 0 || moveY != 0)
        {
            transform.position = new Vector3(pos.x + moveX, pos.y + moveY, pos.z);
        }
    }
}
