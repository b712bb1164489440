/*
 * Switches gamepad input on or off through InControl's global DisalbeInput flag. A true parameter
 * 0 clears the flag, and false sets it.
 */
using UnityEngine;

public class UAiPadUse : UnityAIEvent
{
	public override UAiEventState FirstUpdate(UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter){
        bool use = (bool)parameter[0];
        if (use) {
            InControl.InputManager.DisalbeInput = false;
        } else {
            InControl.InputManager.DisalbeInput = true;
        }
        return UAiEventState.ExitEvent;
	}
}
