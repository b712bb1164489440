/*
 * Turns touch input off when parameter[0] is 0 and on otherwise, setting disableTouchInput and the
 * InControl manager object's active state. Pending AI input and key presses are cleared first, and
 * nothing happens if the manager or the current input AI is missing.
 */
using UnityEngine;

public class UAiTouchEnbale : UnityAIEvent {

	public static bool disableTouchInput = false;

	public override UAiEventState FirstUpdate(UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter)
	{
		if(InControl.InControlManager.Instance == null)
		{
			return UAiEventState.ExitEvent;
		}
		
		if(InputAi.currentInputAI == null)
		{
			return UAiEventState.ExitEvent;
		}

		InputAi.currentInputAI.ClearInputCache();
		InputAi.currentInputAI.SendInput(InputControlService.InputCode.None);
		PlayerInput.InputManage.RestPulsePopKeyPress();
		if((int)parameter[0]==0)
		{
			disableTouchInput = true;
			InControl.InControlManager.Instance.gameObject.SetActive(false);
		}
		else
		{
			disableTouchInput = false;
			InControl.InControlManager.Instance.gameObject.SetActive(true);
		}

		return UAiEventState.ExitEvent;
	}
}
