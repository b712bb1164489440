/*
 * Assigns the material in slot 1 to the SpriteRenderer in slot 0 and exits; without a renderer
 * nothing changes.
 */
using UnityEngine;

public class UAiSpriteSwitchMaterial : UnityAIEvent {
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter) {
        SpriteRenderer render = parameter[0]._objectV as SpriteRenderer;
        if(render != null) {
            render.material = parameter[1]._objectV as Material;
        }

        return UAiEventState.ExitEvent;
    }
}
