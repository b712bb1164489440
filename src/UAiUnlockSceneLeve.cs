/*
 * Marks the scene at index parameter[0] as Explore only while its state is still 0, and in that
 * case resets FightMap's default selection to -1.
 */
using UnityEngine;

public class UAiUnlockSceneLeve : UnityAIEvent {
	
	public override UAiEventState FirstUpdate(UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter)
	{
		if((int)GameDataSave.currSceneData._sceneState[(int)(parameter[0])].state==0)
		{
			FightMap.s_defautl_select = -1;
			GameDataSave.currSceneData._sceneState[(int)(parameter[0])].state = GameDataSave.SceneState.Explore;
		}
		
		return UAiEventState.ExitEvent;
	}
}
