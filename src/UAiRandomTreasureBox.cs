/*
 * Rolls a chance and, on success, spawns a treasure box prefab at the AI's position, on layer 9
 * and under its effect node. The drop threshold is scaled by the player genius multiplier when one
 * is set. Nothing spawns if no prefab is returned.
 */
using UnityEngine;

public class UAiRandomTreasureBox : UnityAIEvent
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

    /// <summary>
    /// 随机增加逻辑
    /// </summary>
	public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
	{
		int percent = (int)parameter [0];

		float importantLevelNoItemPercent = (int)parameter [1];

		// Float draw in 0 to percent; with percent 100, threshold 20 and a 1.5 genius multiplier
		// the threshold becomes 30, so about 30% of draws spawn.
		float random = Random.Range(0f, (float)percent);

        if (GameRuntime.Instance.playerGenius != null)
        {
            importantLevelNoItemPercent *= GameRuntime.Instance.playerGenius._增加礼包掉落概率;
        }

		if (random <= importantLevelNoItemPercent)
		{

            GameObject tNoBoxPrefab = RandomDrop.GetTboxPrefab();
            if (tNoBoxPrefab != null)
            {
                GameObject tbox = GameObject.Instantiate(tNoBoxPrefab) as GameObject;

                SetChildLayer(tbox.transform, 9);

                Vector3 v3 = new Vector3();
                v3.x = unityAI.transform.position.x;
                v3.y = unityAI.transform.position.y;
                v3.z = unityAI.transform.position.z;

                tbox.transform.SetParent(unityAI.effectNode);
                tbox.transform.position = v3;
            }
		}


        return UAiEventState.ExitEvent;
	}
}
