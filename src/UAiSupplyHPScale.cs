/// <summary>
/// Passes this event's parameters to SupplyHPScale.Excute for the scene player when one exists, and
/// ends the event in the same call.
/// </summary>
public class UAiSupplyHPScale : UnityAIEvent {
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter) {
        if(unityAI.sceneNodeManage.scenePlayer) {
            SupplyHPScale.Excute(unityAI.sceneNodeManage.scenePlayer, parameter.ToParams());
        }

        return UAiEventState.ExitEvent;
    }
}
