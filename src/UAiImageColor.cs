/*
 * Sets a UI Image's color from an RGB Vector3 in parameter[1] and an alpha in parameter[2]. The
 * change is skipped when parameter[0] holds no Image.
 */
using UnityEngine;

public class UAiImageColor : UnityAIEvent {
	public override UAiEventState FirstUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter) {
		UnityEngine.UI.Image image = parameter[0]._objectV as UnityEngine.UI.Image;
		if(image != null)
		{
			UnityEngine.Vector3 rgb = (UnityEngine.Vector3)parameter[1];
			UnityEngine.Color color;
			color.r = rgb.x;
			color.g = rgb.y;
			color.b = rgb.z;
			color.a = (float)parameter[2];
			image.color = color;
		}
		return UAiEventState.ExitEvent;
	}
}
