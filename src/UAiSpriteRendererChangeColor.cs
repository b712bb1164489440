/*
 * Sets the color of the SpriteRenderer in slot 0 from a vector and an alpha value, and does
 * nothing without a renderer.
 */
using UnityEngine;

public class UAiSpriteRendererChangeColor : UnityAIEvent {
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter) {
        SpriteRenderer render = parameter[0]._objectV as SpriteRenderer;
        if(render != null) {
            Vector3 color = parameter[1];

            Color useColor = new Color();
            // The vector's x feeds red, y feeds blue and z feeds green, so 1,0,0.5 gives red 1,
            // green 0.5 and blue 0.
            useColor.r = color.x;
            useColor.b = color.y;
            useColor.g = color.z;
            useColor.a = parameter[2];
            render.color = useColor;
        }
        return UAiEventState.ExitEvent;
    }
}
