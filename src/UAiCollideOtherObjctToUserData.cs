/*
 * Copies a reference taken from the collision context into one of the running AI's userData slots.
 * The event reads a slot index and a type code from its parameters and gets a TriggerBox from the
 * group parameters through GetColliderOtherTriggerBox. It then stores the chosen Transform or
 * GameObject, and it ends at once on every path.
 */
using UnityEngine;

public class UAiCollideOtherObjctToUserData : UnityAIEvent {
	public override UAiEventState FirstUpdate( UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter ) {
		int index = (int)parameter[0];
		int type = (int)parameter[1];
		
		if( groupParameter == null ) {
			return UAiEventState.ExitEvent;
		}
		
		TriggerBox groupTriggerBox = GetColliderOtherTriggerBox( unityAI,groupParameter );
		if( groupTriggerBox == null ) {
			return UAiEventState.ExitEvent;
		}


		// Only slots that already exist are overwritten; a missing index or a type outside 0 to 3
		// leaves userData untouched.
		if( unityAI.userData.ContainsKey( index ) == true ) {

			switch( type ) {
			case 0:// Transform
				unityAI.userData[index] = groupTriggerBox.transform;
				break;
			case 1:// GameObject
				unityAI.userData[index] = groupTriggerBox.gameObject;
				break;
			case 2:// UnityAI-Transform
				UnityAI submitUnityAIGroup = groupTriggerBox.GetUnityAI();
				if( submitUnityAIGroup != null ) {
					unityAI.userData[index] = submitUnityAIGroup.transform;
				}
				break;
			case 3:// UnityAI-GameObject
				submitUnityAIGroup = groupTriggerBox.GetUnityAI();
				if( submitUnityAIGroup != null ) {
					unityAI.userData[index] = submitUnityAIGroup.gameObject;
				}
				break;
			}
		}

		return UAiEventState.ExitEvent;
	}
}
