/*
 * Heals an AI by a share of its maximum HP at once, then, after an optional delay, adds a fixed
 * amount on each physics step for a set number of steps, through one component reused across
 * calls.
 */
using UnityEngine;

public class SupplyHPScale : SceneNodeMonoBehaviour
{
    float _frameConut;
    int _fixedHp;
    float _wait;
    int _fixed;
    UnityAI _unityAI;
    void Start()
    {

    }
    void FixedUpdate()
    {
        if (_wait>0)
        {
            _wait -= sceneNodeTime;
            if (_wait>0)
            {
                return;
            }
        }
        // Skips the physics step at fixed time zero, so nothing is added on the game's very first
        // step.
        if (Time.fixedTime!=0)
        {
            _unityAI.HP += _fixedHp;
            _fixed--;
            if (_fixed<=0)
            {
                enabled = false;
            }
        }
    }
    public static void Excute(UnityAI unityAI, params object[] args)
    {
        // Each arg must be boxed as exactly float, float, int, int or these casts throw; for
        // example, maxHP 250 and 0.25 gives CeilToInt(62.5) = 63 before the bonus.
        float inputFloat = (float)(args[0]);
        int restHp =Mathf.CeilToInt (unityAI.maxHP * inputFloat);
        if (GameRuntime.Instance.playerGenius!=null)
        {
            restHp += GameRuntime.Instance.playerGenius._提高血瓶的回复量;
        }
        unityAI.HP += restHp;
        SupplyHPScale supplyScale = unityAI.gameObject.GetComponent<SupplyHPScale>();
        if (supplyScale==null)
        {
            supplyScale = unityAI.gameObject.AddComponent<SupplyHPScale>();
        }
        supplyScale._wait = (float)args[1];
        supplyScale._fixedHp = (int)args[2];
        supplyScale._fixed = (int)args[3];
        supplyScale._unityAI = unityAI;
        supplyScale.enabled = true;
    }
}
