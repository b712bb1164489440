/*
 * Reads the UnityAiAcetes that UAiTempAcetesSet stored on the object in slot 0 and writes that
 * acetes' AI object into userData at the index from slot 1. Any missing link in that chain leaves
 * userData unchanged.
 */
using UnityEngine;

public class UAiTempAcetesGet : UnityAIEvent {
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter) {
        GameObject eventObj = (GameObject)parameter[0];
        if(eventObj != null) {
            var track = eventObj.GetComponent<UAiTempAcetesSet._UAiTempAcetes_>();
            if(track != null && track.aiAcetes != null && track.aiAcetes.unityAI != null) {
                unityAI.userData[(int)parameter[1]] = track.aiAcetes.unityAI.gameObject;
            }
        }

        return UAiEventState.ExitEvent;
    }
}
