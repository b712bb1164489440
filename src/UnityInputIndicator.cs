/*
 * Waits for a key and branches when it is seen. The first update stores the trigger type and key
 * code from slots 0 and 1. Each later tick checks Unity's input for a press or release in that
 * frame. On a match, it runs IpCtrl with the jump data at slots -1 to -3.
 */
using UnityEngine;

public class UnityInputIndicator : UnityAiIndicator
{
    public enum InputType
    {
        KeyDown,
        KeyUp,
    }
    InputType _inputType;
    KeyCode _keyCode;
    DataList _parameter;
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        _inputType = (InputType)(int)parameter[0];
        _keyCode = (KeyCode)(int)parameter[1];
        _parameter = parameter;
        return UAiEventState.Update;
    }
    public override UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime)
    {
        switch(_inputType)
        {
            case InputType.KeyDown:
                {
                    if (Input.GetKeyDown(_keyCode))
                    {
                        // IpCtrl's result is discarded, so this event keeps returning Update and
                        // stays active after branching.
                        IpCtrl(unityAI, threadRealTime, _parameter, null);
                    }
                }
                break;
            case InputType.KeyUp:
                {
                    if (Input.GetKeyUp(_keyCode))
                    {
                        IpCtrl(unityAI, threadRealTime, _parameter, null);
                    }
                }
                break;
        }
        return UAiEventState.Update;
    }
}
