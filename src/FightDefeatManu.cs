/*
 * Coroutines that restart a lost fight, each setting state.Done at the end so a caller can poll
 * it. TryAgain rebuilds the current room and restores hero HP and bottles from their original
 * values, while TryAgain2 hands off to DefeatAndExitFight.
 */
using UnityEngine;
using System.Collections;

using static GameEnum;
using Object = UnityEngine.Object;

public class FightDefeatManu : MonoBehaviour {

    void Start()
    {

    }

    void Update()
    {

    }

    public IEnumerator TryAgain(CoroutineState state)
    {
        Object.Destroy(FightLevel.currentFightLevelItem._nodeSceneCtrl.gameObject);

        // Destroy takes effect at the end of the frame, so waiting one frame lets the old scene
        // controller go before the room reloads.
        yield return 1;

        FightLevel.ReloadCurrendFightRoom();

        GameRuntime.Instance.player.heroHp = GameRuntime.Instance.player.heroHpOrg;
        GameRuntime.Instance.player.hpBottle = GameRuntime.Instance.player.hpBottleOrg;

        GameRuntime.Instance.RestSceneSettlement();

        state.Done = true;
    }

    public IEnumerator TryAgain2(CoroutineState state)
    {
        UnityAI unityAI = GetComponent<UnityAI>();
        if (unityAI != null)
        {
            unityAI.Trigger(TriggerSource.UI, ThreadDefine.TriggerSelect._地图节点事件__初始化, null);
        }

        GameRuntime.Instance.RestSceneSettlement();

        CoroutineState wait = new CoroutineState();
        FightLevel.currentFightLevel.DefeatAndExitFight(wait);

        while (wait.IsDone() == false) yield return 1;

        state.Done = true;
    }
}
