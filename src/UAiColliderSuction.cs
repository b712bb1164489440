/*
 * Pulls the AI of the Other trigger box toward a target object by a fixed distance in one jump;
 * the target defaults to the running AI's GameObject.
 */
using UnityEngine;

public class UAiColliderSuction : UnityAIEvent
{
	/// <summary>
	/// Start (0,0,0), end (3,4,5) and distance 2: end z becomes 0, the direction is (0.6,0.8,0) and
	/// the result is (1.2,1.6,0); a negative distance pushes away instead.
	/// </summary>
	private Vector3 GetBetweenPoint(Vector3 start, Vector3 end, float distance)
	{
		end.z = start.z;
		var relative = (end - start).normalized;
		return relative* distance+ start;
	}

	public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
	{

		if (groupParameter == null)
		{
			return UAiEventState.ExitEvent;
		}

		TriggerBox submit = (TriggerBox)groupParameter[(int)TriggerBox.ParameIndex.Other];
		UnityAI submitUnityAIGroup = submit.GetUnityAI();
		if (submitUnityAIGroup == null)
		{
			return UAiEventState.ExitEvent;
		}
		GameObject Target = (GameObject)parameter[0];
		if (Target == null)
		{
			Target = unityAI.gameObject;
		}
		float Distance = (float)parameter[1];
		
		//位移
		submitUnityAIGroup.transform.position = GetBetweenPoint(submitUnityAIGroup.transform.position, Target.transform.position, Distance);
		return UAiEventState.ExitEvent;
	}
}
