/*
 * Marks the current node's task complete and sets the scene controller to Victory. It then asks
 * MapLeveManage for the win process of the current level and node scenes. When that process
 * applies, its trigger and chunnel are fired on the global AI with a UI source.
 */
using UnityEngine;

public class UAiSceneNodeTaskComplete : UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        FightLevelItem fightLevelItem = FightLevel.currentFightLevelItem;
        if (fightLevelItem != null)
        {
            // The task is marked complete on the level item, the grid map's current cell and the
            // scene controller, and each is set only if it exists.
            fightLevelItem._taskState = GameEnum.NodeTaskState.Complete;
        }

        if (FightScene.currentNodeMesh != null)
        {
            FightScene.currentNodeMesh._taskState = GameEnum.NodeTaskState.Complete;
        }

        if (unityAI.sceneNodeManage.mapNodeSceneCtrl != null)
        {
            unityAI.sceneNodeManage.mapNodeSceneCtrl.SetTaskState(MapNodeSceneCtrl.TaskState.Victory);
        }

        // Without a current level item there is no scene pair to look up, so no win trigger fires.
        if (FightLevel.currentFightLevelItem == null)
        {
            return UAiEventState.ExitEvent;
        }

        MapLeveManage.OverProcess overproc = MapLeveManage.Instance.GetSceneLevelWinProcess(FightLevel.currentFightLevelItem._levelScene, FightLevel.currentFightLevelItem._nodeScene);

        if (overproc.apply)
        {
            GameGlobal.unityAI.Trigger(GameEnum.TriggerSource.UI, (ThreadDefine.Trigger)overproc.trigger, overproc.chunnel, null);
        }

        return UAiEventState.ExitEvent;
    }
}
