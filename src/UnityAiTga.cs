/*
 * Sets the object's Unity tag from parameter slot 0, then ends at once.
 */
using UnityEngine;

public class UnityAiTga : UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        int tag = (int)parameter[0];
        // 0 selects the player tag and 1 the monster tag; any other value leaves the tag
        // unchanged.
        switch (tag)
        {
            case 0:
                unityAI.transform.tag = "Player";
                break;
            case 1:
                unityAI.transform.tag = "Monster";
                break;
        }
        return UAiEventState.ExitEvent;
    }
}
