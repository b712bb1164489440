/*
 * Spawns one effect prefab for a unit and then removes itself. CreateEffect, called right after
 * the component is added, resolves facing, a randomized offset and an anchor transform, then
 * instantiates the prefab under the unit's effect node and caches the prefab's UnityAI. Unity's
 * Start then destroys the component, so effectUnityAI, offset and effectUnitData can be read only
 * between CreateEffect and that Start. Subclasses that define their own Start call BaseStart to
 * end the same way.
 */
using UnityEngine;

public class EffectBase : MonoBehaviour
{
    private Transform _masterTrans;
    private Transform _effectTransform;
    private Vector3 _newPos;
    private Vector3 _offset;
    private Vector3 _random;
    private UnityAI _effectAi;
    private GameStruct.EffectUnit _effectUnit;

    void Awake()
    { }

    public UnityAI effectUnityAI
    {
        get { return _effectAi; }
    }

    public Vector3 offset
    {
        get { return _offset; }
    }

    public Transform effectTransform
    {
        get { return _effectTransform; }
    }

    public EffectAi effectAi
    {
        get { return this.GetComponent<EffectAi>(); }
    }

    public GameStruct.EffectUnit effectUnitData { get { return _effectUnit; } }

    /// <summary>
    /// masterUnityAi表示添加特效的单位        
    /// effectData表示：添加特效的序列        
    /// </summary>
    public void CreateEffect(UnityAI masterUnityAi, GameStruct.EffectUnit effectData)
    {
        // 如果特效资源为null 则直接返回
        if (effectData._effectRes == null)
        {
            // Removes only this component; the fields stay unset.
            DestroyObject(this);
            return;
        }
        _effectUnit = effectData;

        GameEnum.Face faceType = GameEnum.Face.FaceRight;

        // Face type 0 copies the master's face, 1 takes the opposite face, and any other value
        // keeps FaceRight.
        switch (effectData._faceType)
        {
            case 0: faceType = masterUnityAi.face; break;
            case 1:
                if (masterUnityAi.face == GameEnum.Face.FaceLeft)
                    faceType = GameEnum.Face.FaceRight;
                else faceType = GameEnum.Face.FaceLeft;
                break;
        }

        _offset = effectData._offset;
        // Each nonzero random component replaces the offset with a value between the base offset
        // and that component. For example, offset x 1 and random x 3 give a value from 1 to 3,
        // which becomes -3 to -1 when facing left.
        if (effectData._random.x != 0)
            _offset.x = Random.Range(_offset.x, effectData._random.x);
        if (effectData._random.y != 0)
            _offset.y = Random.Range(_offset.y, effectData._random.y);
        if (effectData._random.z != 0)
            _offset.z = Random.Range(_offset.z, effectData._random.z);

        if (faceType == GameEnum.Face.FaceLeft)
            _offset.x = _offset.x * -1;


        switch (effectData._faceType)
        {
            case 0: faceType = masterUnityAi.face; break;
            case 1:
                if (masterUnityAi.face == GameEnum.Face.FaceLeft)
                    faceType = GameEnum.Face.FaceRight;
                else faceType = GameEnum.Face.FaceLeft;
                break;
        }

        // The anchor is the master's hit position when _hitPos is set, else the bind object; both
        // cases fall back to the master's own transform.
        if (!effectData._hitPos)
        {
            if (effectData._bindObject != null)
                _effectTransform = effectData._bindObject.transform;
            else
                _effectTransform = masterUnityAi.transform;
        }
        else
        {
            if (masterUnityAi.hitPosTransform != null)
                _effectTransform = masterUnityAi.hitPosTransform;
            else
                _effectTransform = masterUnityAi.transform;
        }

        Vector3 pos = _effectTransform.position;
        pos.x = pos.x + _offset.x;
        pos.y = pos.y + _offset.y;
        pos.z = pos.z + _offset.z;

        // A left-facing effect is turned 180 degrees about Y on top of the prefab's own rotation.
        Quaternion qua = Quaternion.Euler(
            effectData._effectRes.transform.localEulerAngles.x,
            effectData._effectRes.transform.localEulerAngles.y + (faceType == GameEnum.Face.FaceLeft ? 180 : 0),
            effectData._effectRes.transform.localEulerAngles.z
            );


        GameObject go = (UnityEngine.Object.Instantiate(
            effectData._effectRes,
            pos,
            qua) as GameObject);
        go.transform.SetParent(masterUnityAi.effectNode);

        go.transform.position = pos;


        _effectAi = go.GetComponent<UnityAI>();
        if (_effectAi != null)
            _effectAi.face = faceType;
        // The rotation is applied as local rotation after parenting, so it ends up relative to the
        // effect node; the trigger box position is refreshed only after that.
        go.transform.localRotation = qua;
        if (_effectAi != null)
            _effectAi.UpdateTirggerBoxLastPos();
    }

    /// <summary>
    /// 让子类触发Start的唯一方法
    /// </summary>
    public void BaseStart()
    {
        Start();
    }

    void Start()
    {
        _effectAi = null;
        DestroyObject(this);
    }
}
