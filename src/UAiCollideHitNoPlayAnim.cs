/*
 * Applies a hit without playing a hit animation or turning the role. It reads hit data deposited
 * on the attacker's AnimatorAI, optionally plays its effect, applies level-scaled damage and gives
 * the attacker a halt time. On lethal damage it counts kills and fires the death trigger. When
 * parameter[0] is true it ends at once. Otherwise it sets the hit halt time, and ReUpdate keeps
 * the event alive only while the halt lasts.
 */
using UnityEngine;

/// <summary>
/// 碰撞攻击事件
/// </summary>
public class UAiCollideHitNoPlayAnim : UnityAIEvent
{
    public UAiCollideHitNoPlayAnim()
    {
    }

    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        AnimatorAI attackAI = (Object)groupParameter[2] as AnimatorAI;
        if (attackAI == null || attackAI.depositHitData == null)
        {
            return UAiEventState.ExitEvent;
        }

        // When parameter[8] is true, the deposited hit effect is not played.
        bool buideIgnoreEffect = (bool)parameter[8];
        if (!buideIgnoreEffect)
        {
            if (attackAI.depositHitData._hitEffectData != null)
            {
                unityAI.PlayEffectUnit(attackAI.depositHitData._hitEffectData);
            }
        }
        unityAI.depositGravity = attackAI.depositHitGravity;

        attackAI.RestAttackPassTime(); //复位发射物时间

        float hurtMoreRatio = 1f;
        if (attackAI.depositHitData._level >= unityAI.level)
        {
            // Adds 5% per level the attacker is above the role. For example, level 11 against 10
            // gives 1.05, so ATK 10 becomes ceil(10.5) = 11.
            hurtMoreRatio = 1f + ((float)attackAI.depositHitData._level - (float)unityAI.level) * 0.05f;
        }
        if (hurtMoreRatio <= 0f)
        {
            hurtMoreRatio = 1f;
        }

        int ATK = attackAI.depositHitData._ATK;
        ATK = Mathf.CeilToInt(ATK * hurtMoreRatio);
        unityAI.HP = unityAI.HP - ATK;
        TriggerBox attackObj = (Object)groupParameter[0] as TriggerBox;
        UnityAI attackObjUnityAi = null;
        if (attackObj != null)
        {
            attackObjUnityAi = attackObj.GetUnityAI();
        }

        // parameter[7] scales the attacker's halt time, and 0 skips it.
        float haltTimeDeltaTime = (float)parameter[7];
        if (haltTimeDeltaTime != 0)
        {
            if (attackObjUnityAi != null)
            {
                attackObjUnityAi.addHaltTime = attackAI.depositHitData._attackHaltTime * haltTimeDeltaTime;
            }
        }

        Animator animator = unityAI.GetComponent<Animator>();
        if (unityAI.HP < 1)
        {
            if (animator != null)
            {
                animator.speed = 1f; //让动作回复原速
            }
            //监控击杀信息
            if (attackObjUnityAi != null)
            {
                // Kills at the same sceneNodeTime add to one count, while a kill at a new time
                // restarts the count at 1.
                if (attackObjUnityAi.lastKillMonitor.lastTime != unityAI.sceneNodeTime)
                {
                    attackObjUnityAi.lastKillMonitor.lastTime = unityAI.sceneNodeTime;
                    attackObjUnityAi.lastKillMonitor.times = 1;
                }
                else
                {
                    attackObjUnityAi.lastKillMonitor.times += 1;
                }
            }
            GameGlobal.RoleDeath(unityAI);
            // If the trigger on a nonzero channel is not taken, channel 0 is fired and execution
            // does not return here. It carries on to the parameter[0] check and the halt setup
            // below. The other outcomes leave the group.
            if (!unityAI.Trigger(GameEnum.TriggerSource.Event, ThreadDefine.Trigger.Death, attackAI.depositHitData._deathChannel))
            {
                if (attackAI.depositHitData._deathChannel != 0)
                {
                    unityAI.Trigger(GameEnum.TriggerSource.Event, ThreadDefine.Trigger.Death, 0);
                }
                else
                {
                    return UAiEventState.ExitGroup;
                }
            }
            else
            {
                return UAiEventState.ExitGroup;
            }
        }
        // When parameter[0] is true, the event ends without setting any halt time.
        if ((bool)parameter[0])
        {
            return UAiEventState.ExitEvent;
        }
        unityAI.maxHaltTime = attackAI.depositHitData._hitHaltTime;
        return UAiEventState.Update;
    }

    public override UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime)
    {
        // The event stays alive only while the halt lasts; there is no animation check.
        if (unityAI.isHaltTime)
        {
            return UAiEventState.ExitEvent | UAiEventState.Update | (UAiEventState)(1 << 10);
        }
        return UAiEventState.ExitEvent;
    }
}
