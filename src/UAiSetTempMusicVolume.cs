/*
 * Sets the static music volume scale in AudioManager from the float in parameter 0.
 */
using SLua;
using UnityEngine;
using LuaInterface;

//设置音乐音量
[CallGenerate.SLua.Outside]
public class UAiSetTempMusicVolume : UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        AudioManager.musicVoluemScale = (float)parameter[0];
        return UAiEventState.ExitEvent;
    }

}
