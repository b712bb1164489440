using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 摄像机阻挡
/// Keeps the camera-block colliders the camera is touching (UAiCameraBlockEnter/Exit). A side is
/// blocked while one of them lies on that side of the camera (its bounds centre against the
/// camera's position); the follow scripts then hold the camera on that axis.
/// </summary>
public class CameraBlockManage : MonoBehaviour
{
    public enum BlockDir
    {
        Left,
        Right,
        Down,
        Up,
    }

    List<Collider> _blocks = new List<Collider>();

    public void ColliderEnter(Collider collider)
    {
        if (collider != null && !_blocks.Contains(collider))
        {
            _blocks.Add(collider);
        }
    }

    public void ColliderExit(Collider collider)
    {
        _blocks.Remove(collider);
    }

    public bool TestBlock(BlockDir dir)
    {
        // Destroyed blocks no longer hold the camera.
        _blocks.RemoveAll(f => f == null);
        Vector3 pos = transform.position;
        for (int i = 0; i != _blocks.Count; i++)
        {
            Vector3 center = _blocks[i].bounds.center;
            switch (dir)
            {
                case BlockDir.Left:
                    if (center.x < pos.x) return true;
                    break;
                case BlockDir.Right:
                    if (center.x > pos.x) return true;
                    break;
                case BlockDir.Down:
                    if (center.y < pos.y) return true;
                    break;
                case BlockDir.Up:
                    if (center.y > pos.y) return true;
                    break;
            }
        }
        return false;
    }
}
