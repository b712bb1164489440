/*
 * Assigns the material in parameter[1] to the UI Image in parameter[0]. A non-material object
 * becomes null, which clears the Image's custom material.
 */
using UnityEngine;

public class UAiImageMaterial : UnityAIEvent {
	public override UAiEventState FirstUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter) {
		UnityEngine.UI.Image image = (UnityEngine.Object)parameter[0] as UnityEngine.UI.Image;
		if(image != null) {
			UnityEngine.Material mat = (UnityEngine.Object)parameter[1] as UnityEngine.Material;
			image.material = mat;
		}
		return UAiEventState.ExitEvent;
	}
}
