/*
 * Waits for the UnityAI on the same GameObject to reach zero HP, then spawns the cap prefab for
 * _cap once and switches itself off.
 */
using UnityEngine;



public class DropCapTrack : MonoBehaviour
{
    public UnityAI _unityAI;
    public int _cap = 1;

    // 设置所有子节点的层次
    private void SetChildLayer(Transform root, int layer)
    {
        root.gameObject.layer = layer;

        // The recursion sets the layer on every descendant, not just on direct children.
        for (int i1 = 0; i1 != root.childCount; i1++)
        {
            Transform child = root.GetChild(i1);
            SetChildLayer(child, layer);
        }

    }


    void Start()
    {
        _unityAI = GetComponent<UnityAI>();
    }

    void OnDisable()
    {
    }


    void FixedUpdate()
    {
        if (_unityAI != null && _unityAI.HP <= 0)
        {
            AddTrack(_cap);
            // Disabling the component stops FixedUpdate, so the drop is spawned only once.
            enabled = false;
        }
    }


    void AddTrack(int cap)
    {
        _unityAI = GetComponent<UnityAI>();
        GameObject equipPrefab = RandomDrop.GetCapPrefab(cap);
        GameObject equip = (GameObject)Instantiate(equipPrefab);
        SetChildLayer(equip.transform,9);

        Vector3 pos; pos = new Vector3();
        pos.x = transform.position.x;
        pos.y = transform.position.y;
        pos.z = transform.position.z;
        // The drop is parented under the unit's effect node and moved to this object's position;
        // its CapTrack, if present, receives the cap value.
        equip.transform.SetParent(_unityAI.effectNode);
        equip.transform.position = pos;
        CapTrack eqScript= equip.GetComponent<CapTrack>();
        if(eqScript)
        {
            eqScript._capValue=cap;
        }
    }

}
