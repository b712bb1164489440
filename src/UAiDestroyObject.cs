/*
 * Destroys the GameObject in parameter 0 when present; Unity removes it at the end of the frame.
 */
using UnityEngine;

public class UAiDestroyObject : UnityAIEvent {
	public override UAiEventState FirstUpdate( UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter ) {
		GameObject submit = (GameObject)parameter[0];
		if( submit != null ) {
			GameObject.Destroy( submit );
		}
		
		return UAiEventState.ExitEvent;
	}
}
