/// <summary>
/// Passes this event's parameters to SupplyHP.Excute for the scene player, skips the call when
/// there is no player, then exits.
/// </summary>
public class UAiSupplyHP : UnityAIEvent {
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter) {
        if(unityAI.sceneNodeManage.scenePlayer) {
            SupplyHP.Excute(unityAI.sceneNodeManage.scenePlayer, parameter.ToParams());
        }

        return UAiEventState.ExitEvent;
    }
}
