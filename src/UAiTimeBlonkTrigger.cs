/*
 * Fires a configured trigger on the running AI on every update for a set duration. FirstUpdate
 * turns slot 0 into an end time on a clock picked by slot 1 and runs the first update at once.
 */
using UnityEngine;

public class UAiTimeBlonkTrigger : UnityAIEvent {
    float _endTime;
    bool _update;
    DataList _parameter;

    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter) {
        _endTime = (float)parameter[0];
        _update = (bool)parameter[1];
        _parameter = parameter;

        // A true slot 1 uses real time since startup, which ignores time scale; otherwise it uses
        // fixed time. Example: 2 seconds at fixed time 10 ends on the first update after 12.
        if(_update) {
            _endTime += Time.realtimeSinceStartup;
        } else {
            _endTime += Time.fixedTime;
        }

        return ReUpdate(unityAI, threadRealTime);
    }

    public override UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime) {
        
        // Trigger slot 2 fires with value slot 3 before the end check, so the update that exits
        // still fires once; a disabled AI skips firing but still counts down.
        if(unityAI.enabled) {
            unityAI.Trigger(GameEnum.TriggerSource.Event, (ThreadDefine.Trigger)(int)_parameter[2], (int)_parameter[3], null);
        }


        if(_update) {
            if(_endTime < Time.realtimeSinceStartup) {
                return UAiEventState.ExitEvent;
            }

        } else {
            if(_endTime < Time.fixedTime) {
                return UAiEventState.ExitEvent;
            }
        }
        return UAiEventState.WaitExecute;
    }
}
