/*
 * Holds an AI thread for a set number of seconds by adding one time step on each call until the
 * total reaches the target. Slot 1 picks the unscaled frame delta instead of the fixed physics
 * step.
 */
using UnityEngine;

public class UAiSleep : UnityAIEvent {
    float _sleep;
    float _pass;
    bool _uiTime;

    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter) {
        _sleep = (float)parameter[0];
        
        _uiTime = (bool)parameter[1];

        // A duration of zero or less exits on the first call. Otherwise the first call already
        // counts one step: with 1 second and a 0.25 step, the first call reaches 0.25 and the
        // third ReUpdate reaches 1 and exits.
        if(_sleep > 0) {
            if(!_uiTime) {
                _pass += Time.fixedDeltaTime;
            } else {
                _pass += Time.unscaledDeltaTime;
            }
            return UAiEventState.WaitExecute;
        }

        return UAiEventState.ExitEvent;
    }
 
    public override UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime) {
        if(!_uiTime) {
            _pass += Time.fixedDeltaTime;
        } else {
            _pass += Time.unscaledDeltaTime;
        }

        if(_sleep <= _pass) {
            return UAiEventState.ExitEvent;
        }

        return UAiEventState.WaitExecute;
    }
}
