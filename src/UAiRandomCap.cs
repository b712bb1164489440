/*
 * Rolls a percent chance and, on success, spawns a cap drop at the AI's position. The cap value is
 * a base plus a random extra, scaled by the player genius multiplier when one is set. That value
 * picks the prefab and is written into the instance's CapTrack, and the instance is put on layer 9
 * under the AI's effect node.
 */
using UnityEngine;

public class UAiRandomCap : UnityAIEvent
{
	/// <summary>
	/// Sets the layer on root and then, depth first, on every descendant.
	/// </summary>
	void SetChildLayer(Transform root , int layer)
	{
		root.gameObject.layer = layer;
		for (int i = 0; i != root.childCount; i++)
		{
			Transform child = root.GetChild(i);
			SetChildLayer(child , layer);
		}
	}

    /// <summary>
    /// 随机增加逻辑
    /// </summary>
	public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
		int percent = (int)parameter [0];

		// Range(0,101) draws 0 to 100 inclusive, so percent 30 succeeds on 31 of 101 draws and
		// percent 100 always succeeds.
		int random = UnityEngine.Random.Range(0,101);

		if (percent >= random)
		{
			int cap = (int)parameter[1];
			int addCap = (int)parameter[2];

			// The int Range excludes its upper bound, so addCap 5 adds 0 to 4.
			cap += UnityEngine.Random.Range(0, addCap);

            if (GameRuntime.Instance.playerGenius != null)
            {
                // Rounded up, so cap 7 with a 1.5 multiplier becomes 11.
                cap = Mathf.CeilToInt(cap * GameRuntime.Instance.playerGenius._增加瓶盖掉落数量);
            }

            GameObject capPrefab = RandomDrop.GetCapPrefab(cap);

            GameObject capGo = GameObject.Instantiate(capPrefab) as GameObject;

            SetChildLayer(capGo.transform, 9);

            Vector3 v3 = new Vector3();
            v3.x = unityAI.transform.position.x;
            v3.y = unityAI.transform.position.y;
            v3.z = unityAI.transform.position.z;


            capGo.transform.SetParent(unityAI.effectNode);
            capGo.transform.position = v3;

            CapTrack capTrack = capGo.GetComponent<CapTrack>();

            if (capTrack)
            {
                capTrack._capValue = cap;
            }
		}


		return UAiEventState.ExitEvent;
	}
}
