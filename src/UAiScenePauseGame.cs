/*
 * Pauses the scene node when the first parameter is 0 and resumes it when it is 1; any other value
 * changes nothing.
 */
using UnityEngine;

public class UAiScenePauseGame : UnityAIEvent
{
	public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
		int state = (int)parameter [0];

		switch (state)
		{
		case 0:

            unityAI.sceneNodeManage.StopSceneNode(true);
			break;

		case 1:
			
            unityAI.sceneNodeManage.StopSceneNode(false);
			break;
		}

		return UAiEventState.ExitEvent;
	}
}
