/*
 * UAiBuy passes the item string in slot 0 and the UnityAI in slot 1 to SdkApi.Single.buyItem.
 * UAiBuyUI first instantiates the prefab in slot 1 and passes that object's UnityAI instead.
 */
using UnityEngine;
using System;

public class UAiBuy : UnityAIEvent
{

    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        SdkApi.Single.buyItem((string)parameter[0],(UnityAI)parameter[1]);

        return UAiEventState.ExitEvent;
    }
}

public class UAiBuyUI : UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        GameObject go = (GameObject)GameObject.Instantiate((GameObject)parameter[1]);
        string id = (string)parameter[2];
        int num = (int)parameter[3];
        UnityAI goAi = go.GetComponent<UnityAI>();

        // Example: id "gem" and num 3 give {"succ":"1","goods":"gem,3"}. It goes in slot 0 of the
        // list sent with the new object's initialization trigger, before the purchase call.
        string js = string.Format("{{\"succ\":\"1\",\"goods\":\"{0},{1}\"}}", id, num);

        DataList da = new DataList();
        da[0] = js;
        goAi.Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__初始化, da);
        SdkApi.Single.buyItem((string)parameter[0], goAi);
        return UAiEventState.ExitEvent;
    }
}
