/*
 * Sets or changes this AI's HP, capped at maxHP. Mode 0 in parameter 0 assigns the value in
 * parameter 1; mode 1 adds it.
 */
using SLua;
using UnityEngine;
using System.Linq;
using LuaInterface;

//Hp修正
[CallGenerate.SLua.Outside]
public class UAiSetHp : UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        int dataSelect = (int)parameter[0];
        int value = (int)parameter[1];
        switch (dataSelect)
        {
            case 0:
                {
                    // An absolute value is capped at maxHP but not clamped below, so a negative
                    // input is stored as given.
                    unityAI.HP = Mathf.Min(unityAI.maxHP, value);
                    break;
                }
            case 1:
                {
                    // A relative change is clamped to the range 0 to maxHP; for example, HP 10
                    // with -15 becomes 0.
                    unityAI.HP = Mathf.Min(unityAI.maxHP, unityAI.HP + value);
                    if(unityAI.HP<0)
                    {
                        unityAI.HP = 0;
                    }
                    break;
                }
        }

        return UAiEventState.ExitEvent;
    }
}
