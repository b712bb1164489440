/*
 * Spawns the effect prefab given as the first parameter as a child of the AI at its local origin,
 * after moving the AI's whole hierarchy to layer 9. Because the layer is set before the effect is
 * added, the effect instance keeps its own layers. A null prefab exits without changes.
 */
using UnityEngine;

public class UAiRoleEffect : UnityAIEvent
{
	void SetChildLayer(Transform root , int layer)
	{
		root.gameObject.layer = layer;
		for (int i = 0; i != root.childCount; i++)
		{
			Transform child = root.GetChild(i);
			SetChildLayer(child , layer);
		}
	}

	public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
		GameObject effect = (GameObject)parameter [0];

		if (effect == null)
		{
			return UAiEventState.ExitEvent;
		}

		SetChildLayer(unityAI.transform , 9);

        GameObject effectIns = GameObject.Instantiate(effect) as GameObject;

        effectIns.transform.parent = unityAI.transform;
        effectIns.transform.localPosition = new Vector3(0, 0, 0);
    	
		return UAiEventState.ExitEvent;

	}

	public override UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime)
	{
		return UAiEventState.ExitEvent;
	}
}
