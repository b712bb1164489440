/*
 * Copies one entry of GameGlobal.Data, chosen by parameter 0, into this AI's userData entry chosen
 * by parameter 1.
 */
using SLua;
using UnityEngine;
using LuaInterface;

//数据赋值
[CallGenerate.SLua.Outside]
public class UAiSetGameGlobalToUserData : UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        int targetSid = (int)parameter[0];
        int ourUdId= (int)parameter[1];

        DataUnit left = unityAI.userData[ourUdId];
        DataUnit right = GameGlobal.Data[targetSid];
        // The target's own id is passed along, so the userData entry keeps its id while receiving
        // the global value.
        DataUnit.Voluation(left, right, left._id);
        return UAiEventState.ExitEvent;
    }
}
