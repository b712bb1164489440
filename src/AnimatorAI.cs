using System;
using UnityEngine;

/// <summary>
/// 动作状态AI
/// Sits on an animator state: runs its AnimatorAiEvent lists when the state is entered, updated and
/// left, and decides whether the state's attack takes a contact (OnCollider). It also keeps the
/// attack data the hit events read: attackAttribute, attackRate and the hit data built from them.
/// </summary>
public class AnimatorAI : StateMachineBehaviour
{
    /// <summary>
    /// One event of a list and the data it is run with.
    /// </summary>
    [Serializable]
    public class EventItem
    {
        public AnimatorAiEvent _event;
        public DataList _eventData;
    }

    /// <summary>
    /// Short name hash of the state; refreshed from the animator each time the state is entered.
    /// </summary>
    public int _stateNameHash;
    public EventItem[] _enterEvents;
    public EventItem[] _updateEvents;
    public EventItem[] _exitEvents;
    public EventItem[] _colliderEvents;

    /// <summary>
    /// Seconds between two hits of one state entry; 0 or less takes every contact.
    /// </summary>
    [HideInInspector]
    public float attackRate;
    [HideInInspector]
    public DataList attackAttribute;

    private DepositHitData _depositHitData;
    private GameStruct.Gravity _depositHitGravity;

    // Copies of the events for the current run of the state: an event keeps its progress on
    // itself, so each entry runs fresh copies and the shared assets are never advanced.
    private AnimatorAiEvent[] _runEnter;
    private AnimatorAiEvent[] _runUpdate;
    private AnimatorAiEvent[] _runExit;
    private AnimatorAiEvent[] _runCollider;
    private AnimatorStateInfo _stateInfo;

    private bool _attackPass;
    private float _attackPassTime;

    public DepositHitData depositHitData
    {
        get { return _depositHitData; }
        set { _depositHitData = value; }
    }

    public GameStruct.Gravity depositHitGravity
    {
        get { return _depositHitGravity; }
        set { _depositHitGravity = value; }
    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _stateNameHash = stateInfo.shortNameHash;
        _stateInfo = stateInfo;
        _attackPass = false;
        _runEnter = CreateRun(_enterEvents);
        _runUpdate = CreateRun(_updateEvents);
        _runExit = CreateRun(_exitEvents);
        _runCollider = CreateRun(_colliderEvents);
        TriggerRun(_runEnter, _enterEvents, animator, null);
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _stateInfo = stateInfo;
        TriggerRun(_runUpdate, _updateEvents, animator, null);
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _stateInfo = stateInfo;
        TriggerRun(_runExit, _exitEvents, animator, null);
    }

    /// <summary>
    /// True when this state's attack takes the contact: the first hit of a state entry always, a
    /// later one once attackRate seconds have passed since the last hit landed (every one when
    /// attackRate is 0 or less). A taken contact runs the collider events with the other collider.
    /// </summary>
    public bool OnCollider(Animator animator, UAiCollideAttack.ResultTriggerBox triggerBox, Collider other)
    {
        if (_attackPass && attackRate > 0 && Time.fixedTime - _attackPassTime < attackRate)
        {
            return false;
        }
        TriggerRun(_runCollider, _colliderEvents, animator, other);
        return true;
    }

    /// <summary>
    /// 复位发射物时间: called by the victim when the hit lands; the next hit of this state waits
    /// attackRate seconds from now.
    /// </summary>
    public void RestAttackPassTime()
    {
        _attackPass = true;
        _attackPassTime = Time.fixedTime;
    }

    private AnimatorAiEvent[] CreateRun(EventItem[] items)
    {
        if (items == null)
        {
            return null;
        }
        AnimatorAiEvent[] run = new AnimatorAiEvent[items.Length];
        for (int i = 0; i != items.Length; ++i)
        {
            if (items[i] != null && items[i]._event != null)
            {
                run[i] = (AnimatorAiEvent)Instantiate(items[i]._event);
            }
        }
        return run;
    }

    private void TriggerRun(AnimatorAiEvent[] run, EventItem[] items, Animator animator, Collider other)
    {
        if (run == null)
        {
            return;
        }
        for (int i = 0; i != run.Length; ++i)
        {
            if (run[i] != null)
            {
                run[i].Trigger(this, items[i]._eventData, animator, _stateInfo, other);
            }
        }
    }
}
