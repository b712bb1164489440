/*
 * Runs its branch based on how the other party in a hit is facing compared with this AI. The other
 * party is taken from the trigger box in group slot 1, or from slot 0 when slot 1 belongs to this
 * AI.
 */
using UnityEngine;

//---------------------------------------------------
// 和对方同一面
//---------------------------------------------------
public class UAiHitIfFace:UnityAiIndicator
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        if(groupParameter==null)
        {
            return UAiEventState.ExitEvent;
        }
        TriggerBox collider_1 = (UnityEngine.Object)groupParameter[1] as TriggerBox;
        if(collider_1==null)
        {
            return UAiEventState.ExitEvent;
        }

        UnityAI hitUnityAI = collider_1.GetUnityAI();
        if (hitUnityAI.Equals(unityAI))
        {
            // Slot 1 held this AI's own box, so the opposing AI is the one in slot 0.
            collider_1 = (UnityEngine.Object)groupParameter[0] as TriggerBox;
            if (collider_1 == null)
            {
                return UAiEventState.ExitEvent;
            }
            hitUnityAI = collider_1.GetUnityAI();
        }
        // A dir of 0 branches when both face the same way; 1 branches when they face opposite
        // ways. Any other value never branches.
        int dir = (int)parameter[0];
        if(dir==0)
        {
            if(hitUnityAI.face==unityAI.face)
            {
                return IpCtrl(unityAI,threadRealTime,parameter,groupParameter);
            }
        }
        else if(dir == 1)
        {
            if (hitUnityAI.face != unityAI.face)
            {
                return IpCtrl(unityAI, threadRealTime, parameter,groupParameter);
            }
        }
        return UAiEventState.ExitEvent;
    }
}
