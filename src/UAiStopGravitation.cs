/// <summary>
/// Calls StopGravitation on the running AI once and ends the event in the same call.
/// </summary>
public class UAiStopGravitation : UnityAIEvent {
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter) {
        unityAI.StopGravitation();
        return UAiEventState.ExitEvent;
    }
}
