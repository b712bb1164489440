using UnityEngine;

public class UAiUnlockChallenge : UnityAIEvent {

	public override UAiEventState FirstUpdate(UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter)
	{
		int id = (int)parameter[0];
		// Challenge ids are one-based; 0 is rejected and valid ids map to rom[id-1]. Ids up to
		// Length are accepted.
		if(id==0 || id>GameDataSave.currSceneData._sceneState[0].rom.Length)
		{
			return UAiEventState.ExitEvent;
		}

		// Only a state of zero is raised, so an existing progress state is never lowered.
		if((int)GameDataSave.currSceneData._sceneState[0].rom[id-1]==0)
		{
			GameDataSave.currSceneData._sceneState[0].rom[id-1] = GameDataSave.SceneState.Explore;
		}

		return UAiEventState.ExitEvent;
	}
}
