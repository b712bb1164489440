/*
 * Logs the AI name, the requested task state and the tracked group id and IP, then sets that task
 * state on the scene controller when one exists.
 */
using UnityEngine;

public class UAiCurrFightState : UnityAIEvent {
	public override UAiEventState FirstUpdate( UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter ) {
		MonoBehaviour.print("["+unityAI.name+"]"+(MapNodeSceneCtrl.TaskState)(int)parameter[0]+"\t[GID: "+RealTimeGroupExecute.s_track_group_Id
			+"\tIP: "+RealTimeGroupExecute.s_track_group_Ip+"]");
		if( unityAI.sceneNodeManage.mapNodeSceneCtrl != null ) {
			unityAI.sceneNodeManage.mapNodeSceneCtrl.SetTaskState( (MapNodeSceneCtrl.TaskState)(int)parameter[0] );
		}
		
		return UAiEventState.ExitEvent;
	}
}
