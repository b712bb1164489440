/*
 * Each frame while a scene player exists, turns the running AI about z by a fixed step. The event
 * never ends by itself and returns FrameRender on every update.
 */
using UnityEngine;

public class UAiDirectionTrack : UnityAIEvent {

	private float s = 1.101f;

	public override UAiEventState FirstUpdate( UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter ) {
		return ReUpdate( unityAI,threadRealTime );
	}
	
	public override UAiEventState ReUpdate( UnityAI unityAI,AiThreadRealTime threadRealTime ) {
		if (unityAI.sceneNodeManage.scenePlayer != null)
		{
			Vector3 dis = unityAI.sceneNodeManage.scenePlayer.transform.position - unityAI.transform.position;
			// Vector3.Angle yields 0 to 180, so both branches settle on s times -1, turning z by
			// -1.101 degrees per update.
			float angle = Vector3.Angle(dis.normalized, Vector3.right);
			if (angle < 0)
			{
				angle = (angle < s * -1f) ? angle : s * -1f;
			}
			else
			{
				angle = (angle < s * -1f) ? angle : s * -1f;
			}



			// The y and z used are Euler angles.
			unityAI.transform.rotation = Quaternion.Euler(unityAI.transform.rotation.eulerAngles.x,
							(unityAI.transform.rotation.eulerAngles.y),
							(unityAI.transform.rotation.eulerAngles.z + angle));
		}
		return UAiEventState.FrameRender;
	}
}
