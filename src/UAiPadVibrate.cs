/*
 * Starts a controller vibration with the left strength, right strength and duration from
 * parameters 0 to 2, but only when InputAi.JoystickVibrate allows it.
 */
using UnityEngine;
using InControl;

public class UAiPadVibrate : UnityAIEvent
{
	
	public override UAiEventState FirstUpdate(UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter){
        if (InputAi.JoystickVibrate)
        {
                    PadVibrate.single.ApplyVibrate((float)parameter[0], (float)parameter[1], (float)parameter[2]);
        }
        return UAiEventState.ExitEvent;
    }
}
