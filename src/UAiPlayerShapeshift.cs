/*
 * Replaces the scene's player with a shapeshift track built from the prefab in parameter 0. The
 * delay in parameter 2 is used only when parameter 1 is 1. The new track's UnityAI becomes
 * scenePlayer, and nothing happens without a current player or a prefab.
 */
using UnityEngine;

public class UAiPlayerShapeshift : UnityAIEvent
{
	public override UAiEventState FirstUpdate(UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter){
		if(unityAI.sceneNodeManage.scenePlayer == null){
			return UAiEventState.ExitEvent;
		}
		GameObject go = (GameObject)parameter[0];
		if(go)
		{
			float del;
			if( (int)parameter[1] == 1)
			{
				del = (float)parameter[2];
			}else{
				del = 0f;
			}
			
			ShapeshiftTrack track = PlayerShapeshiftTrack.CreatePlayerShapeshiftTrack(unityAI.sceneNodeManage.scenePlayer,go,del);
			if(track)
			{
				UnityAI ai = track.GetComponent<UnityAI>();
	            unityAI.sceneNodeManage.scenePlayer = ai;
			}
		}
		return UAiEventState.ExitEvent;
	}
}
