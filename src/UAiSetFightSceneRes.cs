/*
 * Stores the chapter resource GameObject from parameter 0 in the static
 * FightLoadCtrl.s_chapterRes.
 */
using SLua;
using UnityEngine;
using LuaInterface;

//战斗关卡资源
[CallGenerate.SLua.Outside]
public class UAiSetFightSceneRes : UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        FightLoadCtrl.s_chapterRes = (UnityEngine.GameObject)parameter[0];
        return UAiEventState.ExitEvent;
    }
}
