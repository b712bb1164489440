/*
 * Computes HP / maxHP for the object in parameter 0, or for this AI when that is null. It runs
 * Then when the ratio lies within the inclusive range given by x and y of parameter 1, and Else
 * otherwise.
 */
using UnityEngine;

public class UAiHpScaleJudge:UnityAiIndicatorElse
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        GameObject aiObj = (GameObject)parameter[0];
        if(aiObj==null)
        {
            aiObj = unityAI.gameObject;
        }
        UnityAI unity_ai = aiObj.GetComponent<UnityAI>();
        // A maxHP of zero ends the event before the division, with no branch run.
        if(unity_ai==null || unity_ai.maxHP==0)
        {
            return UAiEventState.ExitEvent;
        }
        Vector3 compareBase = (Vector3)parameter[1];
        float hpScale = (float)unity_ai.HP / (float)unity_ai.maxHP;
        // HP 30 of 100 gives 0.3; the range (0.25, 0.5) takes Then. The z component is ignored.
        if(compareBase.x<=hpScale && compareBase.y>=hpScale)
        {
            return IpCtrlThen(unityAI, threadRealTime, parameter, groupParameter);
        }
        return IpCtrlElse(unityAI, threadRealTime, parameter, groupParameter);
    }
}
