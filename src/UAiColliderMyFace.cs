/*
 * Sets the facing of one AI in a collision from the type code in parameter 0. The my side is the
 * running AI when the Other trigger box belongs to it, otherwise the AI of the My box; other is
 * the AI of the remaining box.
 */
using UnityEngine;

public class UAiColliderMyFace : UnityAIEvent
{
	public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
	{

		if (groupParameter == null)
		{
			return UAiEventState.ExitEvent;
		}
		UnityAI other;
		UnityAI my;
		TriggerBox submit = (TriggerBox)groupParameter[(int)TriggerBox.ParameIndex.Other];
		if (unityAI.Equals(submit.GetUnityAI()) == true)
		{
			my = submit.GetUnityAI();
			TriggerBox my1 = (TriggerBox)groupParameter[(int)TriggerBox.ParameIndex.My];
			other = my1.GetUnityAI();
		}
		else
		{
			submit = (TriggerBox)groupParameter[(int)TriggerBox.ParameIndex.My];
			my = submit.GetUnityAI();
			TriggerBox other1 = (TriggerBox)groupParameter[(int)TriggerBox.ParameIndex.Other];
			other = other1.GetUnityAI();
		}
		if (my != null)
		{
			int type = (int)parameter[0];
			switch (type)
			{
				case 0:
					my.face = GameEnum.Face.FaceRight;
					break;
				case 1:
					my.face = GameEnum.Face.FaceLeft;
					break;
				// Types 2 and 3 copy or invert the running AI's facing, so type 2 changes nothing
				// when my is the running AI.
				case 2:
					if (unityAI.face == GameEnum.Face.FaceLeft)
					{
						my.face = GameEnum.Face.FaceLeft;
					}
					else
					{
						my.face = GameEnum.Face.FaceRight;
					}
					break;
				case 3:
					if (unityAI.face == GameEnum.Face.FaceLeft)
					{
						my.face = GameEnum.Face.FaceRight;
					}
					else
					{
						my.face = GameEnum.Face.FaceLeft;
					}
					break;
				// With my at x 5 and other at x 2, type 4 faces left, toward other, and type 5
				// faces right; a null other skips both.
				case 4:
					if (other == null)
					{
						break;
					}
					if (my.transform.position.x > other.transform.position.x)
					{
						my.face = GameEnum.Face.FaceLeft;
					}
					else
					{
						my.face = GameEnum.Face.FaceRight;
					}
					break;
				case 5:
					if (other == null)
					{
						break;
					}
					if (my.transform.position.x > other.transform.position.x)
					{
						my.face = GameEnum.Face.FaceRight;
					}
					else
					{
						my.face = GameEnum.Face.FaceLeft;
					}
					break;
			}
		}
		return UAiEventState.ExitEvent;
	}
}
