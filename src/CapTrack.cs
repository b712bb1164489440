using UnityEngine;

/// <summary>
/// 瓶盖掉落
/// A dropped bottle-cap pickup (made by UAiRandomCap and DropCapTrack, which set _capValue). When
/// the scene player touches it, _capValue is added to the caps and the pickup is removed.
/// </summary>
public class CapTrack : SceneNodeMonoBehaviour
{
    public int _capValue;
    // Destroy waits for the end of the frame; another collider of the player may touch first.
    bool _picked = false;

    void OnTriggerEnter(Collider other)
    {
        if (_picked || sceneNodeManage == null)
        {
            return;
        }
        UnityAI player = sceneNodeManage.scenePlayer;
        if (player == null)
        {
            return;
        }
        // The collider may sit on the player or on one of its children.
        Transform tr = other.transform;
        while (tr != null)
        {
            if (tr.Equals(player.transform))
            {
                _picked = true;
                GameDataSave.currCap += _capValue;
                Destroy(gameObject);
                return;
            }
            tr = tr.parent;
        }
    }
}
