/*
 * Records progress when a battle scene completes: the scene level given in parameter 0 is stored
 * in the current scene data, but only if it is higher than the value already saved.
 */
using SLua;
using UnityEngine;
using LuaInterface;

//战斗场景完成
[CallGenerate.SLua.Outside]
public class UAiSceneTaskComplete : UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        int ide = (int)parameter[0];
        // The saved value only ever rises; for example, a stored 3 and a parameter of 2 leave it
        // at 3.
        if (ide > GameDataSave.currSceneData._sceneLeve)
        {
            GameDataSave.currSceneData._sceneLeve = ide;
        }
        return UAiEventState.ExitEvent;
    }


}
