/*
 * Sets this AI's level from a one-based value in parameter 0, stored zero-based and clamped at 0,
 * and its attack factor from parameter 1.
 */
using SLua;
using UnityEngine;
using LuaInterface;

//等级和攻击设置
[CallGenerate.SLua.Outside]
public class UAiSetLeveAttack : UnityAIEvent
{

    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        // For example, 3 is stored as 2, and 0 becomes -1, which is then clamped to 0.
        unityAI.level = (int)parameter[0]-1;
        if (unityAI.level < 0)
        {
            unityAI.level = 0;
        }
        unityAI.levelAttack = (float)parameter[1];
        return UAiEventState.ExitEvent;
    }
}
