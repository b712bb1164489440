/*
 * Rolls a chance to spawn a drop prefab beside the AI while the player's hero lacks some action.
 * No new drop is rolled once the scene node manager's actionDrop count is above zero.
 */
using UnityEngine;

public class UAiActionDrop : UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        if(unityAI.sceneNodeManage.actionDrop > 0)
        {
            return UAiEventState.ExitEvent;
        }

        GameDataSave.HeroAttribute heroAttribute = GameDataSave.currPlayerData.GetPlayerHeroAttribute();
        if (!heroAttribute.haveAllAction())
        {
            // Range(0, 101) yields 0 to 100, so a chance of 30 succeeds for 31 of 101 values, and
            // a chance of 0 still succeeds on a roll of 0.
            int randValue = UnityEngine.Random.Range(0, 101);
            if (randValue <= (int)parameter[0])
            {
                // The count rises even when parameter 1 holds no prefab.
                unityAI.sceneNodeManage.actionDrop++;
                GameObject obj = (GameObject)parameter[1];
                if (obj != null)
                {
                    // The clone is parented to the AI's parent and placed at the AI's local
                    // position.
                    GameObject objClone = GameObject.Instantiate(obj) as GameObject;
                    objClone.transform.SetParent(unityAI.transform.parent);
                    objClone.transform.localPosition = unityAI.transform.localPosition;
                }
            }
        }
        return UAiEventState.ExitEvent;
    }
}
