/*
 * Keeps a single global object holding a UnityAI that survives scene loads, and handles role-death
 * bookkeeping. The first instance to wake caches its UnityAI and is kept alive; later copies
 * destroy themselves. The static Data and unityAI accessors instantiate the data/GameGlobal prefab
 * from Resources if nothing has registered yet.
 */
using UnityEngine;

public class GameGlobal : MonoBehaviour
{
    private static UnityAI s_gameGlobalAi;
    // Use this for initialization
    void Awake()
    {
        if (s_gameGlobalAi == null)
        {
            s_gameGlobalAi = GetComponent<UnityAI>();
        }
        if (!s_load)
        {
            s_load = true;
            DontDestroyOnLoad(this);
        }
        else
        {
            // A duplicate from a reloaded scene removes its whole GameObject, leaving the first
            // instance as the only one.
            Destroy(gameObject);
            return;
        }
    }

    private static bool s_load = false;

    void Start()
    {
        // Fires the global startup event through the static accessor, which returns the cached
        // first instance.
        unityAI.Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._全局__android, null);
    }

    public static DataList Data
    {
        get
        {
            if (s_gameGlobalAi == null)
            {
                Object prefab = Resources.Load("data/GameGlobal");
                GameObject go = Instantiate(prefab) as GameObject;
                s_gameGlobalAi = go.GetComponent<UnityAI>();
            }
            return s_gameGlobalAi.userData;
        }
    }

    public static UnityAI unityAI
    {
        get
        {
            if (s_gameGlobalAi == null)
            {
                Object prefab = Resources.Load("data/GameGlobal");
                GameObject go = Instantiate(prefab) as GameObject;
                s_gameGlobalAi = go.GetComponent<UnityAI>();
            }
            return s_gameGlobalAi;
        }
    }
    public static void RoleDeath(UnityAI unityAI)
    {
        if (unityAI.unityAiAcetes.roleType == UnityAiAcetes.RoleType.Monster)
        {
            GameDataSave.HeroAttribute heroAttribute = GameDataSave.currPlayerData.GetPlayerHeroAttribute();
            if (heroAttribute != null)
            {
                if (unityAI.sceneNodeManage.scenePlayer != null && GameRuntime.Instance.playerGenius != null)
                {
                    // The kill heal is applied only when the scene has a player and a genius
                    // record exists; experience is granted either way.
                    unityAI.sceneNodeManage.scenePlayer.unityAiAcetes.unityAI.HP += GameRuntime.Instance.playerGenius._击杀敌人回复生命值;
                }
                heroAttribute.AddExp(unityAI.exp);
            }
            GameGlobal.unityAI.Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._全局__怪物死亡, null);
        }
        if (unityAI.unityAiAcetes.roleType == UnityAiAcetes.RoleType.Hero)
        {
            GameDataSave.currSlotInfoItem().heroDeath += 1;
        }
    }

    public static void MonsterDeath()
    {
        // Counts kills for the scene settlement separately from RoleDeath.
        GameRuntime.Instance.sceneSettlement.kill++;
    }
}
