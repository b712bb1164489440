/*
 * At Start, packs five entries of the effect data into a DataList, adding the anchor's Z rotation
 * to the rotation offset. It then triggers the spawned UnityAI with that list and removes the
 * component through BaseStart.
 */
using UnityEngine;

// class Hash TestHashName  ―― Shot
public class EffectShot : EffectBase
{
    void Start()
    {
        DataList obj = new DataList();
        Vector3 rotationOffset = (Vector3)effectUnitData._data[0];
        rotationOffset.z += effectTransform.rotation.eulerAngles.z;
        obj[UAiShot.Param.RotationOffset] = rotationOffset;
        obj[UAiShot.Param.Speed] = (float)effectUnitData._data[1];
        obj[UAiShot.Param.ShotDistance] = (float)effectUnitData._data[2];
        obj[3] = (Vector3)effectUnitData._data[3];
        obj[4] = (float)effectUnitData._data[4];
        effectUnityAI.Trigger(GameEnum.TriggerSource.Effect,
            ThreadDefine.TriggerSelect._特效触发__发射器, obj);
        BaseStart();

    }
}
