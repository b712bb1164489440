/*
 * Replaces the sprite shown by the SpriteRenderer in slot 0 with the one in slot 1; a slot 1 that
 * is not a Sprite sets it to null.
 */
using UnityEngine;

public class UAiSpriteRendererChangeSprite : UnityAIEvent {
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter) {
        SpriteRenderer render = parameter[0]._objectV as SpriteRenderer;
        if(render != null) {
            render.sprite = parameter[1]._objectV as Sprite;
        }

        return UAiEventState.ExitEvent;
    }
}
