/*
 * Drives an attack animation on the object's Animator and runs data-list operations at two points
 * in the state's normalized time. UAiAttackAtion reads a fixed slot layout: layer, state hash,
 * restart flag, start and end points, and the exit-on-end flag, with operations in slots 10–12 and
 * 20–22. UAiAttackAtionChange reads the same kind of values through index arguments, with hash and
 * layer in swapped slots. On every tick it first tests a user-data comparison that can hand
 * control to IpCtrl. Both play the state in FirstUpdate, then poll its progress in each ReUpdate,
 * firing each operation at most once per run.
 */
using UnityEngine;
using static ThreadDefine;


public class UAiAttackAtion : UnityAIEvent
{
    int _statlayer;
    int _stateHash;
    Animator _animator;

    DataList _parameter;

    /// <summary>
    /// Points in normalized state time where the start and end operations fire, where 0 is the
    /// state's start and 1 is one full play.
    /// </summary>
    float _scaleStart;
    float _scaleEnd;
    /// <summary>
    /// Each flag stays true until its operation has fired, so neither operation runs twice in one
    /// run.
    /// </summary>
    bool _scaleStartTrigger;
    bool _scaleEndTrigger;

    /// <summary>
    /// When set, firing the end operation also ends the event instead of waiting for the state to
    /// finish.
    /// </summary>
    bool _endTriggerExit;

    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        _animator = unityAI.GetComponent<Animator>();
        if (_animator == null)
        {
            return UAiEventState.ExitEvent;
        }

        _statlayer = (int)parameter[0];
        _stateHash = (int)parameter[1];
        bool IsFixedTimeNormalized = (bool)parameter[2];
        _scaleStart = (float)parameter[3];
        _scaleEnd = (float)parameter[4];
        _endTriggerExit = (bool)parameter[5];
        _scaleStartTrigger = true;
        _scaleEndTrigger = true;
        // A false flag restarts the state from normalized time 0. A true flag calls Play without a
        // time offset, leaving the start point to Animator.Play's default.
        if (!IsFixedTimeNormalized)
        {
            _animator.Play(_stateHash, _statlayer, 0);
        }
        else
        {
            _animator.Play(_stateHash, _statlayer);
        }

        // Evaluating the animator with zero delta applies the Play call now, so the state info
        // read in ReUpdate already reports the new state rather than the previous one, which the
        // hash check would treat as leaving the state.
        _animator.Update(0);

        // Kept because ReUpdate receives no parameter list but still needs the operation slots.
        _parameter = parameter;

        // A start point of exactly 0 fires the start operation here, without waiting for the first
        // ReUpdate or for a transition to finish.
        if (_scaleStart == 0)
        {
            UnityAIEvent.DataListValueOp(unityAI.userData, parameter, 10, 11, 12, unityAI);
            _scaleStartTrigger = false;
        }

        return UAiEventState.Update | UAiEventState.Interrupt | UAiEventState.Back;
    }

    public override UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime)
    {
        // Read once per tick, so all three checks below see the same time and hash.
        AnimatorStateInfo stateInfo = _animator.GetCurrentAnimatorStateInfo(_statlayer);

        if (_scaleStartTrigger)
        {
            // Both points are ignored while the layer is in a transition. Leaving the state (hash
            // mismatch) counts as reaching the point, so the operation still fires once.
            if (!_animator.IsInTransition(_statlayer))
            {
                if (_scaleStart <= stateInfo.normalizedTime || stateInfo.shortNameHash != _stateHash)
                {
                    _scaleStartTrigger = false;
                    UnityAIEvent.DataListValueOp(unityAI.userData, _parameter, 10, 11, 12, unityAI);
                }
            }
                
        }

        // Example: with start 0.3 and end 0.8, a tick at 0.35 fires slots 10–12, and a later tick
        // at 0.82 fires slots 20–22 and ends the event if the exit flag is set. Because the start
        // check runs first, a tick that jumps past both fires them in order.
        if (_scaleEndTrigger)
        {
            if (!_animator.IsInTransition(_statlayer))
            {
                if (_scaleEnd <= stateInfo.normalizedTime || stateInfo.shortNameHash != _stateHash)
                {
                    _scaleEndTrigger = false;
                    UnityAIEvent.DataListValueOp(unityAI.userData, _parameter, 20, 21, 22, unityAI);

                    if (_endTriggerExit)
                    {
                        return UAiEventState.ExitEvent;
                    }
                }
            }
        }
        

        //如果动作放完要退出当前事件
        if (stateInfo.normalizedTime >= 1 || stateInfo.shortNameHash != _stateHash)
        {
            // The end check runs before this one, so an end point at or above 1 still fires in the
            // final tick when the layer is not in a transition. A looping state passes 1 after its
            // first cycle, so the event ends then.
            return UAiEventState.ExitEvent;
        }

        return UAiEventState.Update | UAiEventState.Interrupt | UAiEventState.Back;
    }
}

/// <summary>
/// Hash comes from slot 0 and layer from slot 1, the reverse of UAiAttackAtion. The exit flag is in
/// slot 11, and the start and end operations are in slots 5–7 and 8–10.
/// </summary>
public class UAiAttackAtionChange : UnityAiIndicatorElse
{
    int _statlayer;
    int _stateHash;
    Animator _animator;

    DataList _parameter;

    float _scaleStart;
    float _scaleEnd;
    bool _scaleStartTrigger;
    bool _scaleEndTrigger;

    bool _endTriggerExit;

    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        _parameter = parameter;
        return Star(unityAI, parameter, 0, 1, 2, 3, 4, 5, 6, 7, 11);
    }

    public override UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime)
    {
        // The comparison is tested before any animation progress. On a match the animation checks
        // are skipped for that tick, and IpCtrl's result, called with no group parameters, is
        // returned instead.
        if (IsChange(unityAI, _parameter))
        {
            return IpCtrl(unityAI, threadRealTime, _parameter, null);
        }

        return update(unityAI, threadRealTime, 5, 6, 7, 8, 9, 10);
    }


    /// <summary>
    /// Mirrors UAiAttackAtion.FirstUpdate, with the slot of each value passed in as an argument.
    /// </summary>
    private UAiEventState Star(UnityAI unityAI, DataList parameter, int animHashIndex, int animLayerIndex, int noResetIndex, int minSliderIndex, int maxSliderIndex, int startUdFieldIndex, int startVarFieldIndex, int startOpFieldIndex,
                  int overWaitEndIndex)
    {
        _animator = unityAI.GetComponent<Animator>();
        if (_animator == null)
        {
            return UAiEventState.ExitEvent;
        }

        _statlayer = (int)parameter[animLayerIndex];
        _stateHash = (int)parameter[animHashIndex];
        bool IsFixedTimeNormalized = (bool)parameter[noResetIndex];
        _scaleStart = (float)parameter[minSliderIndex];
        _scaleEnd = (float)parameter[maxSliderIndex];
        _endTriggerExit = (bool)parameter[overWaitEndIndex];
        _scaleStartTrigger = true;
        _scaleEndTrigger = true;
        if (!IsFixedTimeNormalized)
        {
            _animator.Play(_stateHash, _statlayer, 0);
        }
        else
        {
            _animator.Play(_stateHash, _statlayer);
        }

        _animator.Update(0);

        _parameter = parameter;

        if (_scaleStart == 0)
        {
            UnityAIEvent.DataListValueOp(unityAI.userData, parameter, startUdFieldIndex, startVarFieldIndex, startOpFieldIndex, unityAI);
            _scaleStartTrigger = false;
        }

        return UAiEventState.Update | UAiEventState.Interrupt | UAiEventState.Back;
    }

    /// <summary>
    /// Mirrors UAiAttackAtion.ReUpdate. The first three indices are the start operation's slots and
    /// the last three the end operation's.
    /// </summary>
    private UAiEventState update(UnityAI unityAI, AiThreadRealTime threadRealTime, int startUdFieldIndex, int startVarFieldIndex, int startOpFieldIndex, int endUdFieldIndex, int endVarFieldIndex, int endOpFieldIndex)
    {
        AnimatorStateInfo stateInfo = _animator.GetCurrentAnimatorStateInfo(_statlayer);

        if (_scaleStartTrigger)
        {
            if (!_animator.IsInTransition(_statlayer))
            {
                if (_scaleStart <= stateInfo.normalizedTime || stateInfo.shortNameHash != _stateHash)
                {
                    _scaleStartTrigger = false;
                    UnityAIEvent.DataListValueOp(unityAI.userData, _parameter, startUdFieldIndex, startVarFieldIndex, startOpFieldIndex, unityAI);
                }
            }

        }

        if (_scaleEndTrigger)
        {
            if (!_animator.IsInTransition(_statlayer))
            {
                if (_scaleEnd <= stateInfo.normalizedTime || stateInfo.shortNameHash != _stateHash)
                {
                    _scaleEndTrigger = false;
                    UnityAIEvent.DataListValueOp(unityAI.userData, _parameter, endUdFieldIndex, endVarFieldIndex, endOpFieldIndex, unityAI);

                    if (_endTriggerExit)
                    {
                        return UAiEventState.ExitEvent;
                    }
                }
            }
        }


        //如果动作放完要退出当前事件
        if (stateInfo.normalizedTime >= 1 || stateInfo.shortNameHash != _stateHash)
        {
            return UAiEventState.ExitEvent;
        }

        return UAiEventState.Update | UAiEventState.Interrupt | UAiEventState.Back;
    }

    /// <summary>
    /// Looks up the user-data entry whose index is stored in the ParameSource slot and compares it
    /// with the Value slot using the operator from the Operator slot. Returns true only when
    /// DataList.Cmp, cast to int, is 0.
    /// </summary>
    bool IsChange(UnityAI unityAI, DataList parameter)
    {
        int index = (int)parameter[(int)GameEnum.ParameterIndex.ParameSource];
        DataUnit dataUnit = unityAI.userData[index];

        DataUnit other = parameter[(int)GameEnum.ParameterIndex.Value];

        ValueOperation.Operation oper = (ValueOperation.Operation)(int)parameter[(int)GameEnum.ParameterIndex.Operator];

        if ((int)DataList.Cmp(dataUnit, oper, other, unityAI) == 0)
        {
            return true;
        }

        return false;
    }
}
