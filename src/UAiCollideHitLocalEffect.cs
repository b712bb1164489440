/*
 * Applies a hit like UAiCollideHit, but the effect comes from parameter[6] rather than from the
 * attacker's deposited hit data. FirstUpdate reads the attacker's AnimatorAI, plays the hit
 * animation, sets the facing, plays the chosen effect, applies level-scaled damage and passes a
 * halt time to the attacker. On lethal damage it counts kills, fires the death trigger and leaves
 * the group. Otherwise it sets the hit halt time and returns Update, and ReUpdate holds the event
 * until both animation and halt have finished.
 */
using UnityEngine;

/// <summary>
/// 碰撞攻击事件，特效可以自己设置
/// </summary>
public class UAiCollideHitLocalEffect : RoleAiPlay
{
    public UAiCollideHitLocalEffect()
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
            // AttackFaceReverse gives the role the attacker's facing, so the role turns away from
            // the attacker.
            case GameEnum.HitDirection.AttackFaceReverse:
                {
                    unityAI.face = attackAI.depositHitData._attackerFace;
                }
                break;
        }
        // The effect id from parameter[6] is always played, whether or not the hit data carries
        // effect data.
        unityAI.PlayEffect((int)parameter[6]);

        attackAI.RestAttackPassTime(); //复位发射物时间

        unityAI.depositGravity = attackAI.depositHitGravity;

        float hurtMoreRatio = 1f;
        // Adds 5% per level the attacker is above the role. For example, level 13 against 10 gives
        // 1.15, so ATK 20 becomes ceil(23) = 23.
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

        // parameter[7] scales the attacker's halt time, and 0 leaves the attacker untouched.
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
        // While the hit animation is still playing, the event stays active and updating.
        if (UpdataPlayAnim(unityAI)) //高优先权的事件触发，侧重于移动和受击动作判断
        {
            return UAiEventState.ExitEvent | UAiEventState.Update | (UAiEventState)(1 << 10);
        }
        if (unityAI.isHaltTime)
        {
            return UAiEventState.ExitEvent | UAiEventState.Update | (UAiEventState)(1 << 10);
        }
        // Once both the animation and the halt have finished, the event ends.
        return UAiEventState.ExitEvent;
    }
}
