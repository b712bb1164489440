/// <summary>
/// Sets a trigger power entry on the running AI: slot 0 picks the trigger, and slots 1 to 4 fill
/// type, finish mode, channel and thread id, where a thread id of -1 means the thread running this
/// event. The entry goes to SetTriggerPower and the event exits in the same call.
/// UAiThreadTriggerGain declares no members and only inherits UnityAIEvent.
/// </summary>
public class UAiThreadTriggerCtrl : UnityAiIndicatorElse {
    public enum Index {
        TriggerType = 0,
        TPType,
        TPFinish,
        channel,
        threadId,
    }
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter) {
        TriggerPower.TPowerDataUnit tPowerDataUnit = new TriggerPower.TPowerDataUnit();
        ThreadDefine.Trigger triggerType = (ThreadDefine.Trigger)(int)parameter[(int)Index.TriggerType];
        tPowerDataUnit.tPowerType = (TriggerPower.TPowerType)(int)parameter[(int)Index.TPType];
        tPowerDataUnit.tPowerFinish = (TriggerPower.TPowerFinish)(int)parameter[(int)Index.TPFinish];
        tPowerDataUnit.channel = (int)parameter[(int)Index.channel];
        tPowerDataUnit.threadId = (int)parameter[(int)Index.threadId];
        if(tPowerDataUnit.threadId == -1){
	        tPowerDataUnit.threadId = threadRealTime.threadID; 	        
        }

        unityAI.SetTriggerPower(triggerType, tPowerDataUnit);

        return UAiEventState.ExitEvent;
    }
}

public class UAiThreadTriggerGain : UnityAIEvent {

}
