/*
 * Turns the SpriteRenderer on the object in slot 0 on or off; a true slot 1 disables it and so
 * hides the sprite.
 */
using UnityEngine;

public class UAiSpriteHide : UnityAIEvent {
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter) {
        GameObject eventObj = (GameObject)parameter[0];
        bool show = (bool)parameter[1];
        // A missing object or renderer leaves everything unchanged, and the event still exits.
        if(eventObj != null) {
            SpriteRenderer cmp = eventObj.GetComponent<SpriteRenderer>();
            if(cmp != null) {
                cmp.enabled = !show;
            }
        }

        return UAiEventState.ExitEvent;
    }
}
