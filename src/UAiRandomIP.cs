/*
 * Chooses between the then and else indicator branches by chance.
 */
using UnityEngine;

public class UAiRandomIP : UnityAiIndicatorElse
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        int maxValue = (int)parameter[0];
        int percent = (int)parameter[1];

        // Draws 0 to maxValue inclusive; with maxValue 9 and percent 3 the then branch runs on
        // draws 0 to 3, four times in ten.
        int tmpRanValue = Random.Range(0 , maxValue + 1);

        if (percent >= tmpRanValue)
        {
            return IpCtrlThen(unityAI, threadRealTime, parameter, groupParameter);
        }
        else
        {
            return IpCtrlElse(unityAI, threadRealTime, parameter, groupParameter);
        }
    }
}
