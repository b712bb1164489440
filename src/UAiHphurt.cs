/*
 * Waits until the AI has lost enough HP since the event started, then ends.
 */
using UnityEngine;

public class UAiHphurt:UnityAIEvent
{
    private int _startHp;
    private int _type;
    private float _value;

    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        _startHp = unityAI.HP;
        _type = (int)parameter[0];
        _value = (float)parameter[1];
        // FrameRender keeps the event polling through ReUpdate.
        return UAiEventState.FrameRender;
    }

    public override UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime)
    {
        switch(_type)
        {
            case 0:
                // Type 0 is an absolute loss: starting at 100 with value 25, it exits once HP is
                // 75 or lower.
                if(_startHp-unityAI.HP>=_value)
                {
                    return UAiEventState.ExitEvent;
                }
                break;
            case 1:
                // Type 1 is a fraction of maxHP: starting at 100 with maxHP 200 and value 0.1, it
                // exits at HP 80 or lower. Healing makes the difference negative and delays exit.
                if ((float)(_startHp - unityAI.HP) / unityAI.maxHP >= _value)
                {
                    return UAiEventState.ExitEvent;
                }
                break;
        }
        return UAiEventState.FrameRender;
    }
}
