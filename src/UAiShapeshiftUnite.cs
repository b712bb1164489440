/*
 * Turns an AI object into a new body built from a prefab, then places, orients and triggers that
 * body, all in one call that always exits the event. A selection flag picks the object that
 * anchors the new body's position and decides whether the event object is destroyed.
 * PlayerShapeshiftTrack builds the new body from the old UnityAI, the prefab and a cooldown.
 */
using UnityEngine;

public class UAiShapeshiftUnite : UnityAIEvent {
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter) {
        GameObject selfObj = (GameObject)parameter[3];
        GameObject eventObj = (GameObject)parameter[4];

        GameObject disableNodeObj = null;
        // A null source slot falls back to the object running this event.
        if(selfObj == null) {
            selfObj = unityAI.gameObject;
        }

        var delFlag = (int)parameter[5];
        var faceChangeFlag = (int)parameter[6];
        // The selection flag picks the object whose position anchors the new body; other values
        // leave it null.
        switch(delFlag) {
            case (int)GameEnum.SelectObjFlag.Self:
                disableNodeObj = selfObj;
                break;

            case (int)GameEnum.SelectObjFlag.Event:
                disableNodeObj = eventObj;
                break;
        }

        GameObject prefab = (GameObject)parameter[0];
        if(prefab) {
            float cdTimer;
            // Slot 1 equal to 1 turns on the cooldown from slot 2; any other value gives zero.
            if((int)parameter[1] == 1) {
                cdTimer = (float)parameter[2];
            } else {
                cdTimer = 0;
            }

            if(selfObj != null) {
                var oldAi = selfObj.GetComponent<UnityAI>();
                if(oldAi != null) {
                    var track = PlayerShapeshiftTrack.CreatePlayerShapeshiftTrack(oldAi, prefab, cdTimer);
                    if(track) {
                        var trackAi = track.GetComponent<UnityAI>();

                        // The new body is placed at the selected object's position plus the offset
                        // vector in slot 7.
                        track.transform.position = disableNodeObj.transform.position + parameter[7]._vector3V;

                        // Self keeps the new body's own facing, Old copies the replaced AI's face,
                        // and Event copies the event object's face only when it has a UnityAI.
                        switch(faceChangeFlag) {
                            case (int)GameEnum.ShapeShiftFace.Self:
                                break;

                            case (int)GameEnum.ShapeShiftFace.Old:
                                trackAi.face = oldAi.face;
                                break;

                            case (int)GameEnum.ShapeShiftFace.Event:
                                var eventAi = eventObj.GetComponent<UnityAI>();
                                if(eventAi != null) {
                                    trackAi.face = eventAi.face;
                                }
                                break;
                        }

                        trackAi.Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._变身__新身体完成, null);

                        // The event object is destroyed only after the new body has been placed
                        // from it and triggered, so the placement above can still read its
                        // transform.
                        if(delFlag == (int)GameEnum.SelectObjFlag.Event && eventObj != null) {
                            GameObject.Destroy(eventObj.gameObject);
                        }
                    }
                }
            }
        }


        return UAiEventState.ExitEvent;
    }
}
