/*
 * Counterpart of UAiSceneNodeStop: calls StopSceneNode(false) on the AI's MapNodeSceneCtrl, then
 * walks every descendant depth first, skipping the root itself. It calls Resume on each
 * SceneNodeStopAnimator it finds. Without a MapNodeSceneCtrl it exits doing nothing.
 */
using UnityEngine;

public class UAiSceneNodeResume : UnityAIEvent
{
	void ChildResume(Transform trans)
	{
		for (int i = 0; i != trans.childCount; i++)
		{
			Transform child = trans.GetChild(i);

			SceneNodeStopAnimator sceneNodeStopAnimator = child.GetComponent<SceneNodeStopAnimator>();
			if (sceneNodeStopAnimator != null)
			{
				sceneNodeStopAnimator.Resume();
			}

			ChildResume(child);
		}
	}

	public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
	{
		MapNodeSceneCtrl mapNodeSceneCtrl = unityAI.gameObject.GetComponent<MapNodeSceneCtrl>();
		if (mapNodeSceneCtrl == null)
		{
			return UAiEventState.ExitEvent;
		}
		mapNodeSceneCtrl.StopSceneNode(false);

		ChildResume(unityAI.transform);

		return UAiEventState.ExitEvent;
	}
}
