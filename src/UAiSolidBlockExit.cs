/// <summary>
/// Ends the event at once from both the first and any later update, without touching the AI or its
/// parameters.
/// </summary>
public class UAiSolidBlockExit : UnityAIEvent {
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter) {
        return UAiEventState.ExitEvent;
    }

    public override UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime) {
        return UAiEventState.ExitEvent;
    }
}
