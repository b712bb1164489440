/*
 * Fires a trigger on every AI caught by the player object in parameter 5. Each catch unit's AI
 * gets trigger parameter 0 on channel parameter 1. When that call returns false and parameter 2 is
 * true, it gets trigger parameter 3 on channel parameter 4 instead. The whole parameter list is
 * passed along with both calls.
 */
using UnityEngine;

public class UAiAllByCatchTigger : UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        GameObject player = (GameObject)parameter[5];
        if (player != null)
        {
            CatchManage catchManage = player.GetComponent<CatchManage>();
            if (catchManage != null)
            {
                foreach(CatchManage.CatchUnit catchUnit in catchManage._catchUnits)
                {
                    if (catchUnit._byCatchAi != null)
                    {
                        if(!catchUnit._byCatchAi.Trigger(GameEnum.TriggerSource.Event, (ThreadDefine.Trigger)(int)parameter[0], (int)parameter[1], parameter))
                        {
                            if((bool)parameter[2])
                            {
                                catchUnit._byCatchAi.Trigger(GameEnum.TriggerSource.Event, (ThreadDefine.Trigger)(int)parameter[3], (int)parameter[4], parameter);
                            }
                        }
                    }
                }
            }
        }

        return UAiEventState.ExitEvent;
    }
}
