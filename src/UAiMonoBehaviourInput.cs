/*
 * Forwards the input code in parameter 0 to every MonoBehaviourInput on the AI's own GameObject,
 * skipping any whose GetDisableInput returns true, and ends in the same frame.
 */
using UnityEngine;

public class UAiMonoBehaviourInput : UnityAIEvent
{
	public override UAiEventState FirstUpdate(UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter)
    {
		MonoBehaviourInput[] all = unityAI.gameObject.GetComponents<MonoBehaviourInput>();
		for(int i = 0 ; i != all.Length ; i++){
			if(!all[i].GetDisableInput()){
			   all[i].Input((InputControlService.InputCode)(int)parameter[0]);
			}
		}
        return UAiEventState.ExitEvent;
    }
}
