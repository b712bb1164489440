/*
 * Spawns an effect prefab next to a unit and can keep it there. The static Play instantiates the
 * prefab, adds this component, works out the offset, passes gravity to the spawned UnityAI and
 * sets the position. When _follow is set, each FixedUpdate moves the effect to the master's
 * position plus that same offset. Awake records the Animator's starting state so that
 * IsAnimatorEnd can spot a return to it.
 */
using UnityEngine;

public class EffectPlay : MonoBehaviour
{

    int _defualtAnimatorState;
    Transform _masterTrans;
    Vector3 _newPos;
    Vector3 _offset;
    bool _follow;


    void Awake()
    {
        // AddComponent runs this Awake at once, before Play sets any fields, so only the Animator
        // state is read here.
        Animator animat = GetComponent<Animator>();
        if (animat != null)
        {
            _defualtAnimatorState = animat.GetCurrentAnimatorStateInfo(0).shortNameHash;
        }
    }

    public static void Play(EffectUint.EffectData effectData, GameStruct.Gravity gravity, UnityAI mastUnityAi)
    {
        // Uses the offset stored in the effect data.
        Play(effectData, gravity, effectData._offset, mastUnityAi);
    }

    public static void Play(EffectUint.EffectData effectData, GameStruct.Gravity gravity, Vector3 offset, UnityAI masterUnityAi)
    {
        
        GameObject effectObject = GameObject.Instantiate(effectData._effectPrefab as GameObject) as GameObject;

        if (effectObject != null)
        {
            EffectPlay effectPlay = effectObject.AddComponent<EffectPlay>();
            effectPlay._offset = offset;
            effectPlay._follow = effectData._follow;

            // Any face other than the enum's zero value mirrors the x offset; for example, offset
            // x 1 becomes -1.
            if (masterUnityAi.face != 0)
            {
                effectPlay._offset.x = effectPlay._offset.x * -1;
            }

            UnityAI ai = effectObject.GetComponent<UnityAI>();

            if (ai != null)
            {
                ai.face = masterUnityAi.face;
                if (effectData._effectUseHitPos)
                {
                    // The hit position is added relative to the master. For example, master x 10,
                    // hit x 12 and offset 1 place the effect at x 13. This applies only when the
                    // effect has a UnityAI.
                    if (masterUnityAi.hitPosTransform != null)
                    {
                        effectPlay._offset.x += masterUnityAi.hitPosTransform.position.x - masterUnityAi.transform.position.x;
                        effectPlay._offset.y += masterUnityAi.hitPosTransform.position.y - masterUnityAi.transform.position.y;
                        effectPlay._offset.z += masterUnityAi.hitPosTransform.position.z - masterUnityAi.transform.position.z;
                    }
                }
                // Gravity is handed over only when the spawned object has a UnityAI, the data asks
                // for it and a gravity is given.
                if (effectData._useGravity && gravity != null)
                {
                    ai.depositGravity = gravity;
                }
            }
            effectPlay._newPos = new Vector3(
                masterUnityAi.transform.position.x + effectPlay._offset.x,
                masterUnityAi.transform.position.y + effectPlay._offset.y,
                masterUnityAi.transform.position.z + effectPlay._offset.z
                );
            effectPlay.transform.position = effectPlay._newPos;
            // Only a following effect stores the master transform, which Update_跟随 needs to be
            // non-null.
            if (effectPlay._follow)
            {
                effectPlay._masterTrans = masterUnityAi.transform;
            }
        }
    }

    void FixedUpdate()
    {
        if (_follow) Update_跟随();
    }

    void Update_跟随()
    {
        _newPos.x = _masterTrans.position.x + _offset.x;
        _newPos.y = _masterTrans.position.y + _offset.y;
        _newPos.z = _masterTrans.position.z + _offset.z;

        this.transform.position = _newPos;
    }

    /// <summary>
    /// True when there is no Animator, or when layer 0 is moving back to the state seen in Awake or
    /// to a state with no clips.
    /// </summary>
    bool IsAnimatorEnd()
    {
        Animator animat = GetComponent<Animator>();
        if (animat == null) return true;

        if (animat.IsInTransition(0))
        {
            if (animat.GetNextAnimatorStateInfo(0).shortNameHash == _defualtAnimatorState)
            {
                return true;
            }
            if (animat.GetNextAnimatorClipInfo(0).Length == 0)
            {
                return true;
            }
        }
        return false;
    }
}
