/// <summary>
/// Clears the UnityAI's threadMonopoly in one call; threads set to awaitOrders by the begin event
/// are not changed here.
/// </summary>
public class UAiThreadMonopolyEnd : UnityAIEvent {
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter) {
        unityAI.threadMonopoly = null;

        return UAiEventState.ExitEvent;
    }

    public override UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime) {
        return UAiEventState.ExitEvent;
    }
}
