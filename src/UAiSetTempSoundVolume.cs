/*
 * Sets the static sound-effect volume scale in AudioManager from the float in parameter 0.
 */
using SLua;
using UnityEngine;
using LuaInterface;

//设置音效音量
[CallGenerate.SLua.Outside]
public class UAiSetTempSoundVolume : UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        AudioManager.soundVoluemScale = (float)parameter[0];
        return UAiEventState.ExitEvent;
    }

}
