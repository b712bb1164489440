/*
 * Applies a hit to this role when an attack touches it, using hit data that was left on the
 * attacker's AnimatorAI. FirstUpdate plays the hit animation, turns the role as parameter[5] asks,
 * plays the deposited hit effect, scales the damage by level gap and subtracts it from HP, and
 * hands the attacker a halt time. On lethal damage it counts kills on the attacker, fires the
 * death trigger and exits the group. Otherwise it sets the hit halt time and returns Update, so
 * ReUpdate keeps the event alive while the animation or the halt lasts.
 */
using UnityEngine;

/// <summary>
/// 碰撞攻击事件
/// </summary>
public class UAiCollideHit : RoleAiPlay
{
    public UAiCollideHit()
    {
    }

    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        // groupParameter[2] carries the attacker's AnimatorAI, and groupParameter[0] carries the
        // attack trigger box.
        AnimatorAI attackAI = (Object)groupParameter[2] as AnimatorAI;
        if (attackAI == null || attackAI.depositHitData == null)
        {
            return UAiEventState.ExitEvent;
        }

        FirstUpdataPlayAnim(unityAI, parameter, true); //高优先权的事件触发，侧重于移动和受击动作判断

        //被击朝向
        GameEnum.HitDirection hitDirection = (GameEnum.HitDirection)(int)parameter[5];
        switch (hitDirection)
        {
            // AttackFace turns the role to face the attacker. For example, an attacker facing left
            // makes the role face right.
            case GameEnum.HitDirection.AttackFace:
                {
                    if (attackAI.depositHitData._attackerFace == GameEnum.Face.FaceLeft)
                    {
                        unityAI.face = GameEnum.Face.FaceRight;
                    }
                    else
                    {
                        unityAI.face = GameEnum.Face.FaceLeft;
                    }
                }
                break;
            // AttackFaceReverse gives the role the attacker's own facing, so the role turns its
            // back to the attacker.
            case GameEnum.HitDirection.AttackFaceReverse:
                {
                    unityAI.face = attackAI.depositHitData._attackerFace;
                }
                break;
        }

        if (attackAI.depositHitData._hitEffectData != null)
        {
            unityAI.PlayEffectUnit(attackAI.depositHitData._hitEffectData);
        }

        attackAI.RestAttackPassTime(); //复位发射物时间

        unityAI.depositGravity = attackAI.depositHitGravity;

        float hurtMoreRatio = 1f;
        // Adds 5% per level the attacker is above the role, and lower-level attackers keep 1. For
        // example, level 12 against 10 gives 1.1, so ATK 15 becomes ceil(16.5) = 17.
        if (attackAI.depositHitData._level >= unityAI.level)
        {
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
            // If the death trigger on the hit's channel is not taken and that channel is not 0,
            // channel 0 is tried instead. Both paths leave the group.
            if (!unityAI.Trigger(GameEnum.TriggerSource.Event, ThreadDefine.Trigger.Death, attackAI.depositHitData._deathChannel))
            {
                if (attackAI.depositHitData._deathChannel != 0)
                {
                    unityAI.Trigger(GameEnum.TriggerSource.Event, ThreadDefine.Trigger.Death, 0);
                }
                return UAiEventState.ExitGroup;
            }
            return UAiEventState.ExitGroup;
        }
        // Only a role that survives gets the hit halt time.
        unityAI.maxHaltTime = attackAI.depositHitData._hitHaltTime;
        return UAiEventState.Update;
    }

    public override UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime)
    {
        if (UpdataPlayAnim(unityAI)) //高优先权的事件触发，侧重于移动和受击动作判断
        {
            // While the hit animation is still playing, the event stays active and updating.
            return UAiEventState.ExitEvent | UAiEventState.Update | (UAiEventState)(1 << 10);
        }

        if (unityAI.isHaltTime)
        {
            return UAiEventState.ExitEvent | UAiEventState.Update | (UAiEventState)(1 << 10);
        }

        return UAiEventState.ExitEvent; //打击暂停状态结束后，退出
    }
}
