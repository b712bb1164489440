/*
 * Stores the UnityAiAcetes of the AI on the slot 0 object on the running AI's object, where
 * UAiTempAcetesGet reads it back later.
 */
using UnityEngine;

public class UAiTempAcetesSet : UnityAIEvent {
    /// <summary>
    /// Holder component; there is one per object, reused when already present.
    /// </summary>
    public class _UAiTempAcetes_ : MonoBehaviour {
        public UnityAiAcetes aiAcetes = null;
    }

    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter) {
        GameObject eventObj = (GameObject)parameter[0];
        UnityAiAcetes ua = null;
        if(eventObj != null) {
            var win = eventObj.GetComponent<UnityAI>();
            if(win != null) {
                ua = win.unityAiAcetes;
            }
        }

        // With no AI or no acetes on the slot 0 object, any value stored earlier stays in place.
        if(ua == null) {
            return UAiEventState.ExitEvent;
        }

        var track = unityAI.GetComponent<_UAiTempAcetes_>();

        if(track == null) {
            track = unityAI.gameObject.AddComponent<_UAiTempAcetes_>();
        }

        // A repeat run overwrites the value stored before.
        track.aiAcetes = ua;

        return UAiEventState.ExitEvent;
    }
}
