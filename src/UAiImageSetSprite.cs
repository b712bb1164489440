/*
 * Assigns the sprite in parameter[1] to the UI Image in parameter[0]. If parameter[1] is not a
 * Sprite, the Image's sprite is set to null.
 */
using UnityEngine;

public class UAiImageSetSprite : UnityAIEvent {
	public override UAiEventState FirstUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter) {
		UnityEngine.UI.Image image = parameter[0]._objectV as UnityEngine.UI.Image;
		if(image != null) {
			UnityEngine.Sprite sprite = parameter[1]._objectV as UnityEngine.Sprite;
			image.sprite = sprite;
		}
		return UAiEventState.ExitEvent;
	}
}
