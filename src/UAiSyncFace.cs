/*
 * Makes the running AI keep following another AI's facing after the event ends, by attaching a
 * component that checks on every physics step.
 */
using UnityEngine;

public class UAiSyncFace : UnityAIEvent {
    /// <summary>
    /// On each FixedUpdate, copies the source face with SetFaceNoRotation only when it differs, and
    /// disables itself once the source is gone; a destroyed Unity object also compares equal to
    /// null.
    /// </summary>
    public class UAiSyncFaceTrack : MonoBehaviour {
        public UnityAI _srcFaceAi = null;
        public UnityAI _selfFaceAi = null;

        void FixedUpdate() {
            if(_srcFaceAi != null) {
                if(_selfFaceAi.face != _srcFaceAi.face) {
                    _selfFaceAi.SetFaceNoRotation(_srcFaceAi.face);
                }
            } else {
                this.enabled = false;
            }
        }
    }

    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter) {
        GameObject eventObj = (GameObject)parameter[0];
        if(eventObj != null) {
            var eventAi = eventObj.GetComponent<UnityAI>();
            if(eventAi != null) {
                // Each run adds another track component, even when one already exists.
                var track = unityAI.gameObject.AddComponent<UAiSyncFaceTrack>();
                track._selfFaceAi = unityAI;
                track._srcFaceAi = eventAi;
            }
        }

        return UAiEventState.ExitEvent;
    }
}
