/*
 * Sets the facing of the collision partner from the type code in parameter 0. The partner is the
 * AI of the My trigger box when the Other box belongs to the running AI, otherwise the AI of the
 * Other box.
 */
using UnityEngine;

public class UAiColliderOtherFace : UnityAIEvent
{
	public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
	{

		if (groupParameter == null)
		{
			return UAiEventState.ExitEvent;
		}
		UnityAI other;
		TriggerBox submit = (TriggerBox)groupParameter[(int)TriggerBox.ParameIndex.Other];
		if (unityAI.Equals(submit.GetUnityAI()) == true)
		{
			TriggerBox my1 = (TriggerBox)groupParameter[(int)TriggerBox.ParameIndex.My];
			other = my1.GetUnityAI();
		}
		else
		{
			TriggerBox other1 = (TriggerBox)groupParameter[(int)TriggerBox.ParameIndex.Other];
			other = other1.GetUnityAI();
		}
		if (other != null)
		{
			int type = (int)parameter[0];
			switch (type)
			{
				case 0:
					other.face = GameEnum.Face.FaceRight;
					break;
				case 1:
					other.face = GameEnum.Face.FaceLeft;
					break;
				// Type 2 gives the partner the running AI's facing and type 3 the opposite; codes
				// outside 0 to 3 change nothing.
				case 2:
					if (unityAI.face == GameEnum.Face.FaceLeft)
					{
						other.face = GameEnum.Face.FaceLeft;

					}
					else
					{
						other.face = GameEnum.Face.FaceRight;
					}
					break;
				case 3:
					if (unityAI.face == GameEnum.Face.FaceLeft)
					{
						other.face = GameEnum.Face.FaceRight;
					}
					else
					{
						other.face = GameEnum.Face.FaceLeft;
					}
					break;
			}
		}
		return UAiEventState.ExitEvent;
	}
}
