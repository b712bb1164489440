/*
 * Stops the scene node through the AI's MapNodeSceneCtrl, then walks every descendant depth first,
 * skipping the root. It adds a SceneNodeStopAnimator to each descendant that has an Animator or
 * UnityAI. The added components stay in place, and UAiSceneNodeResume later calls Resume on them.
 * Without a MapNodeSceneCtrl it exits doing nothing.
 */
using UnityEngine;

public class UAiSceneNodeStop : UnityAIEvent
{
	void ChildSetup(Transform trans)
	{
		for (int i = 0; i != trans.childCount; i++)
		{
			Transform child = trans.GetChild(i);

			if ((child.GetComponent<Animator>() != null || child.GetComponent<UnityAI>() != null) && child.GetComponent<SceneNodeStopAnimator>() == null)
			{
				// Added only where none is, so stopping twice adds no duplicates.
				child.gameObject.AddComponent<SceneNodeStopAnimator>();
			}

			ChildSetup(child);
		}
	}

	public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
	{
		MapNodeSceneCtrl mapNodeSceneCtrl = unityAI.gameObject.GetComponent<MapNodeSceneCtrl>();
		if (mapNodeSceneCtrl == null)
		{
			return UAiEventState.ExitEvent;
		}
		mapNodeSceneCtrl.StopSceneNode(true);

		ChildSetup(unityAI.transform);

		return UAiEventState.ExitEvent;
	}
}
