/*
 * Handles contact between trigger boxes. UAiCollideAttack sorts the group's two TriggerBoxes into
 * self and other and finds the AnimatorAI behaviour matching the current state on each Animator
 * layer. If that behaviour accepts the collision, it fills or refreshes the behaviour's hit data
 * and knockback from attackAttribute, sets the attacker's halt time, and can fire hit triggers on
 * both characters. ReUpdate then waits out the attacker's halt before continuing through IpCtrl
 * with the saved indicator settings. UAiCollideBlock records, on the self box's blockManager,
 * which side the other box is on.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// 有效碰撞
/// </summary>
public class UAiCollideAttack : UnityAiIndicator
{    
    /// <summary>
    /// Default-constructed, both fields are null, which FirstUpdate treats as a reason to exit.
    /// </summary>
    public struct ResultTriggerBox
    {
        public TriggerBox self;
        public TriggerBox other;
    }

    public enum Index
    {
        HitTrigger,
        HitTriggerType,
    }

    public enum GroupIndex
    {
        My,
        Other,
        AnimAI,
        HitDirection,
    }
    private UnityAiIndicator.IPtype _ipType;
    private int _groupID;
    private int _channel;
    private DataList _groupParameter;
    private bool _interruptUpdate;
    /// <summary>
    /// The GroupIndex.My slot may hold either character's box, so its owner is compared with
    /// selfUnityAI to decide which slot is self.
    /// </summary>
    private ResultTriggerBox GetResultTriggerBox(UnityAI selfUnityAI, DataList groupParameter)
    {
        TriggerBox group_trigger = (UnityEngine.Object)groupParameter[(int)GroupIndex.My] as TriggerBox;
        if (group_trigger == null)
        {
            return new ResultTriggerBox();
        }
        ResultTriggerBox ret = new ResultTriggerBox();
        UnityAI unityAI = group_trigger.GetUnityAI();
        if(unityAI.Equals(selfUnityAI))
        {
            ret.self = group_trigger;
            ret.other = (UnityEngine.Object)groupParameter[(int)GroupIndex.Other] as TriggerBox;
        }
        else
        {
            ret.self = (UnityEngine.Object)groupParameter[(int)GroupIndex.Other] as TriggerBox;
            ret.other = group_trigger;
        }
        return ret;
    }
    // 初始
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        if (groupParameter == null)
        {
            return UAiEventState.ExitEvent;
        }
        ResultTriggerBox triggerBox = GetResultTriggerBox(unityAI, groupParameter);
       if (triggerBox.self == null || triggerBox.other == null)
        {
            return UAiEventState.ExitEvent;
        }
        BoxCollider pOther = triggerBox.other.GetComponent<BoxCollider>();
        if (!pOther)
        {
            return UAiEventState.ExitEvent;
        }
        Animator animator = triggerBox.self.transform.parent.GetComponent<Animator>();
        if (!animator)
        {
            return UAiEventState.ExitEvent;
        }
        // Layers are checked in order. The first layer whose matching behaviour accepts the
        // collision returns Update; if none does, the event exits.
        for (int i = 0; i != animator.layerCount; ++i)
        {
            AnimatorAI[] animAI = animator.GetBehaviours<AnimatorAI>();
            // 获取动作信息
            int tagHash  = animator.GetCurrentAnimatorStateInfo(i).shortNameHash;
            AnimatorAI curAnimAI = null;
            for(int j = 0; j != animAI.Length; ++j)
            {
                if(animAI[j]._stateNameHash == tagHash)
                {
                    curAnimAI = animAI[j];
                    break;
                }
            }
            if (curAnimAI != null)
            {
                if (curAnimAI.OnCollider(animator, triggerBox, pOther))
                {
                    // Hit data is built only once per behaviour, when none is stored and
                    // attackAttribute exists. Later hits reuse it and only refresh the attack,
                    // facing and knockback fields below.
                    if (curAnimAI.depositHitData == null && curAnimAI.attackAttribute != null)
                    {
                        curAnimAI.depositHitData = new DepositHitData();
                        curAnimAI.depositHitData._attackerFace = unityAI.face;
                        curAnimAI.depositHitData._hitEffectData = unityAI.FindEffect((int)curAnimAI.attackAttribute[0]);
                        curAnimAI.depositHitData._attackHaltTime = (float)curAnimAI.attackAttribute[1];
                        curAnimAI.depositHitData._hitHaltTime = (float)curAnimAI.attackAttribute[2];
                        curAnimAI.depositHitData._hitChannel = (int)curAnimAI.attackAttribute[14];
                        curAnimAI.depositHitData._attackRate = (float)curAnimAI.attackAttribute[15];
                        curAnimAI.depositHitData._deathChannel = (int)curAnimAI.attackAttribute[17];
                        GameStruct.Gravity curGravity = new GameStruct.Gravity();
                        Vector2 hitX = (Vector2)curAnimAI.attackAttribute[10];
                        Vector2 hitY = (Vector2)curAnimAI.attackAttribute[11];

                        // Knockback X is base plus a random 0–1 share of the spread, mirrored when
                        // facing left. For example, hitX (2,1) gives 2 to 3, or −3 to −2 when
                        // facing left.
                        curGravity._Gx = hitX.x + UnityEngine.Random.value * hitX.y;
                        if (unityAI.face == GameEnum.Face.FaceLeft)
                        {
                            curGravity._Gx *= -1;
                        }
                        curGravity._Gy = hitY.x + UnityEngine.Random.value * hitY.y;

                        curGravity._Gt = (float)curAnimAI.attackAttribute[12];
                        curGravity._declineStop = (float)curAnimAI.attackAttribute[13];
                        curAnimAI.depositHitGravity = curGravity;
                    }
                    if (curAnimAI.depositHitData != null)
                    {
                        // The multiplier is attribute 16 as an int plus attribute 18, floored at
                        // 1. For example, attackPower 50 with 2 and 0.5 gives 125; a scale of 0.4
                        // gives 50.
                        float scale = (int)curAnimAI.attackAttribute[16] + (float)curAnimAI.attackAttribute[18];
                        curAnimAI.depositHitData._ATK = (int)Mathf.CeilToInt(unityAI.attackPower*System.Math.Max(1,scale));
                        curAnimAI.depositHitData._level = unityAI.level;
                        curAnimAI.depositHitData._attackerFace = unityAI.face;
                        Vector2 hitX = (Vector2)curAnimAI.attackAttribute[10];
                        Vector2 hitY = (Vector2)curAnimAI.attackAttribute[11];
                        curAnimAI.depositHitGravity._Gx = hitX.x + UnityEngine.Random.value * hitX.y;
                        if (unityAI.face == GameEnum.Face.FaceLeft)
                        {
                            curAnimAI.depositHitGravity._Gx *= -1;
                        }
                        curAnimAI.depositHitGravity._Gy = hitY.x + UnityEngine.Random.value * hitY.y;
                        // The behaviour is stored in the group parameters so the receivers of the
                        // triggers below can read it.
                        groupParameter[(int)GroupIndex.AnimAI] = curAnimAI;

                        _groupParameter = groupParameter;  
                        curAnimAI.attackRate = curAnimAI.depositHitData._attackRate;
                    }
                    else
                    {
                        // Without hit data, _groupParameter is left unchanged, and the hit
                        // triggers below are skipped.
                        groupParameter = null;
                    }
                    
                    if (unityAI == null)
                    {
                        Debug.Log("攻击过程死亡");
                        return UAiEventState.ExitEvent;
                    }
                    if (curAnimAI.depositHitData == null)
                    {
                        unityAI.maxHaltTime = 0;
                    }
                    else
                    {
                        unityAI.maxHaltTime = curAnimAI.depositHitData._attackHaltTime;
                    }

                    // Parameter 0 decides whether the hit is delivered to the other character.
                    if (((BoolData)parameter[0]).Value)
                    {
                        UnityAI hitInfo = triggerBox.other.GetUnityAI();
                        if (hitInfo != null && curAnimAI.depositHitData != null)
                        {
                            RoleGenius roleGenius = unityAI.GetComponent<RoleGenius>();
                            if (roleGenius != null)
                            {
                                roleGenius.Attack(ref curAnimAI);
                            }

                            // 添加逻辑
                            unityAI.Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._攻中逻辑__有效击中, groupParameter);
                            // The receiver's HitLogic is tried first as an Event on the hit
                            // channel. If that returns false, it is fired again as an Attack on
                            // channel 0.
                            if (!hitInfo.Trigger(GameEnum.TriggerSource.Event, ThreadDefine.Trigger.HitLogic, curAnimAI.depositHitData._hitChannel, groupParameter))
                            {
                                //直接调用
                                hitInfo.Trigger(GameEnum.TriggerSource.Attack, ThreadDefine.Trigger.HitLogic, 0, groupParameter);
                            }
                        }
                    }
                    // These are saved for the IpCtrl call in ReUpdate and read from keys −1, −2
                    // and −3.
                    _ipType = (UnityAiIndicator.IPtype)((IntData)parameter[-1]).Value;
                    _groupID = ((IntData)parameter[-2]).Value;
                    _channel = ((IntData)parameter[-3]).Value;
                    return UAiEventState.Update;
                }
            }
        }
        return UAiEventState.ExitEvent;
    }
    public override UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime)
    {
        // The event holds while the attacker is in halt time, then continues.
        if (unityAI.isHaltTime)
        {
            return UAiEventState.Update;
        }
        return IpCtrl(unityAI, threadRealTime, _ipType, _groupID, _channel, _groupParameter);
    }
}
/// <summary>
///  位置重叠
/// </summary>
public class UAiCollideBlock : UnityAIEvent
{
    public enum ParameIndex
    {
        My,             // 触发盒
        Other,          // 另外一方触发盒
    }
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        // The event exits if no other box is found.
        TriggerBox otherTrigger = GetColliderOtherTriggerBox(unityAI, groupParameter);
        if (otherTrigger == null)
        {
            return UAiEventState.ExitEvent;
        }
        TriggerBox self_trigger = (UnityEngine.Object)groupParameter[0] as TriggerBox;
        if (self_trigger == null)
        {
            return UAiEventState.ExitEvent;
        }
        // If the other box is the one in slot 0, self is taken from slot 1 instead.
        if (otherTrigger.Equals(self_trigger))
        {
            self_trigger = (UnityEngine.Object)groupParameter[1] as TriggerBox;
        }

        BoxCollider otherCollider = otherTrigger.GetComponent<BoxCollider>();
        BoxCollider selfCollider = self_trigger.GetComponent<BoxCollider>();

        Vector3 otherFramePos = otherTrigger.PreviousFramePosition();
        Vector3 selfFramePos = self_trigger.PreviousFramePosition();
        // Adding (previous − current) position to each bounds centre compares where the boxes were
        // last frame. If self's centre is left of or level with other's, other becomes the right
        // side. For example, 1 + 0.5 = 1.5 against 2 gives rightSide.
        float other_skewX = otherFramePos.x - otherTrigger.transform.position.x;
        float self_skewX = selfFramePos.x - self_trigger.transform.position.x;
        if (selfCollider.bounds.center.x + self_skewX <= otherCollider.bounds.center.x + other_skewX)
        {
            self_trigger.blockManager.rightSide = otherTrigger;
        }
        else
        {
            self_trigger.blockManager.leftSide = otherTrigger;
        }
        return UAiEventState.ExitEvent;
    }
}
