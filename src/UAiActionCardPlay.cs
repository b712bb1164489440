/*
 * Runs one action from the player's customised action card. Parameter 0 picks the hero's action
 * set by sid, and parameter 1 picks a slot whose stored action id selects an ActionItem. An
 * ActPlay item plays an Animator state, fires value operations at two normalised-time marks on
 * later updates, and ends when the clip finishes or the state changes. An Indicator item redirects
 * a chosen AI thread with a jump, call or group exit. The animation path keeps its state in the
 * instance fields, so FirstUpdate must run before ReUpdate.
 */
using UnityEngine;

public class UAiActionCardPlay : UnityAIEvent
{
    /// <summary>
    /// Layer and state being played; the scale fields are normalised-time marks, and each trigger
    /// flag stays true until its operation has fired once.
    /// </summary>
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
        int sid = (int)parameter[0];
        int id = (int)parameter[1];
        GameDataSave.HeroAttribute heroAttribute = GameDataSave.currPlayerData.GetPlayerHeroAttribute();

        ActionSystemData.HeroAction heroAction = ActionSystemData.GetHeroActionForHeroNameSid(sid);
        if (heroAction == null)
        {
            return UAiEventState.ExitEvent;
        }

        GameDataSave.CustomAction customAction;
        customAction = heroAttribute.actionCard.customAction;
        // Parameter 1 indexes the card's actions array, so it must lie inside that array.
        int actionItemId = customAction.actions[id];
        ActionSystemData.ActionItem cmd = heroAction.GetActionItem(actionItemId);
        if (cmd != null)
        {
            // Unknown action ids and item kinds other than ActPlay and Indicator end the event.
            switch(cmd.aiType)
            {
                case ActionSystemData.ActionItem.AiType.ActPlay:
                    return Player(unityAI, threadRealTime, cmd.data, groupParameter);
                case ActionSystemData.ActionItem.AiType.Indicator:
                    return Indicator(unityAI, threadRealTime, cmd.data, groupParameter);
            }
        }

        return UAiEventState.ExitEvent;
    }

    public UAiEventState Indicator(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter,DataList groupParameter)
    {
        // Key -100 holds the target thread id. The main thread is tried first, then each sub
        // thread in order, and an id that matches none ends the event.
        int threadId = (int)parameter[-100];
        AiThreadRealTime thread = null;
        if (unityAI._mainThread.threadID == threadId)
        {
            thread = unityAI._mainThread;
        }
        else
        {
            for (int i = 0; i != unityAI._subThread.Length; i++)
            {
                if (unityAI._subThread[i].threadID == threadId)
                {
                    thread = unityAI._subThread[i];
                    break;
                }
            }
        }
        if (thread != null)
        {
            return IpCtrl(unityAI, thread, parameter, null);
        }
        return UAiEventState.ExitEvent;
    }

    public UAiEventState IpCtrl(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {

        // Keys -1, -2 and -3 hold the indicator type, the target address and a channel.
        UnityAiIndicator.IPtype ipType = (UnityAiIndicator.IPtype)(int)(parameter[-1]);
        int IpAddr = (int)parameter[-2];
        int channel = (int)parameter[-3];

        return IpCtrl(unityAI, threadRealTime, ipType, IpAddr, channel, groupParameter);
    }

    public UAiEventState IpCtrl(UnityAI unityAI, AiThreadRealTime threadRealTime, UnityAiIndicator.IPtype ipType, int gIP, int channle, DataList groupParameter)
    {
        // None, an unrecognised type, or a failed jump or call all end the event with ExitEvent.
        switch (ipType)
        {
            case UnityAiIndicator.IPtype.None:
                break;
            case UnityAiIndicator.IPtype.Jmp:
            case UnityAiIndicator.IPtype.ThreadJmp:
                {
                    // Before redirecting, the event running at the front of the thread's
                    // mainExecute gets InterruptUpdate unless Equals reports it to be this event.
                    // This runs even when the jump then fails.
                    RealTimeGroupExecute realTimeGroupExecute = threadRealTime.mainExecute.Front();
                    if (realTimeGroupExecute != null)
                    {
                        if (realTimeGroupExecute.currRealTimeEvent != null)
                        {
                            if (!Equals(realTimeGroupExecute.currRealTimeEvent))
                            {
                                realTimeGroupExecute.currRealTimeEvent.InterruptUpdate(unityAI, threadRealTime);
                            }
                        }
                    }
                    if (threadRealTime.Jmp(gIP, groupParameter))
                    {
                        // A successful Jmp returns the Jmp state, while ThreadJmp returns
                        // ExitEvent once threadRealTime.Jmp has succeeded.
                        if (ipType == UnityAiIndicator.IPtype.Jmp)
                        {
                            return UAiEventState.Jmp;
                        }
                        else
                        {
                            return UAiEventState.ExitEvent;
                        }
                    }
                    break;
                }
            case UnityAiIndicator.IPtype.Call:
            case UnityAiIndicator.IPtype.ThreadCall:
                {
                    RealTimeGroupExecute realTimeGroupExecute = threadRealTime.mainExecute.Front();
                    if (realTimeGroupExecute != null)
                    {
                        if (realTimeGroupExecute.currRealTimeEvent != null)
                        {
                            if (!Equals(realTimeGroupExecute.currRealTimeEvent))
                            {
                                realTimeGroupExecute.currRealTimeEvent.InterruptUpdate(unityAI, threadRealTime);
                            }
                        }
                    }

                    if (threadRealTime.Call(gIP, groupParameter))
                    {
                        // Call yields Call | ExitEvent and ThreadCall yields Call alone, so only
                        // the plain form also carries ExitEvent.
                        if (ipType == UnityAiIndicator.IPtype.Call)
                        {
                            return UAiEventState.Call | UAiEventState.ExitEvent;
                        }
                        else
                        {
                            return UAiEventState.Call;
                        }
                    }
                    break;
                }
            case UnityAiIndicator.IPtype.ExitGroup:
                return UAiEventState.ExitGroup;
        }
        return UAiEventState.ExitEvent;
    }

    public UAiEventState Player(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        _animator = unityAI.GetComponent<Animator>();
        if (_animator == null)
        {
            return UAiEventState.ExitEvent;
        }

        _statlayer = (int)parameter[0];
        _stateHash = (int)parameter[1];
        bool normalizedTime = (bool)parameter[2];
        _scaleStart = (float)parameter[3];
        _scaleEnd = (float)parameter[4];
        _endTriggerExit = (bool)parameter[5];
        _scaleStartTrigger = true;
        _scaleEndTrigger = true;
        // A false flag at key 2 restarts the state from normalised time 0; true uses the
        // two-argument Play, which leaves the start time to the Animator's default.
        if (!normalizedTime)
        {
            _animator.Play(_stateHash, _statlayer, 0);
        }
        else
        {
            _animator.Play(_stateHash, _statlayer);
        }

        _parameter = parameter;
        // A start mark of 0 fires the key 10 to 12 operation at once and clears its flag, so
        // ReUpdate does not fire it again.
        if (_scaleStart == 0)
        {
            DataListValueOp(unityAI.userData, parameter, 10, 11, 12, unityAI);
            _scaleStartTrigger = false;
        }
        return UAiEventState.FrameRender | UAiEventState.Custom;
    }

    public override UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime)
    {
        // Marks are checked only outside transitions, and a changed shortNameHash also counts as
        // reaching them, so leaving the state early still fires each operation once. Because
        // _stateHash is compared with shortNameHash, key 1 must be a short-name hash or the event
        // ends on its first ReUpdate.
        AnimatorStateInfo currInfo = _animator.GetCurrentAnimatorStateInfo(_statlayer);
        if (_scaleStartTrigger && !_animator.IsInTransition(_statlayer))
        {
            if (_scaleStart <= currInfo.normalizedTime || currInfo.shortNameHash != _stateHash)
            {
                _scaleStartTrigger = false;
                DataListValueOp(unityAI.userData, _parameter, 10, 11, 12, unityAI);
            }
        }

        if (_scaleEndTrigger && !_animator.IsInTransition(_statlayer))
        {
            // Example: marks 0.3 and 0.8 fire the start operation near normalised time 0.3 and the
            // end one (keys 20 to 22) near 0.8. With key 5 false, the event keeps running until
            // 1.0.
            if (_scaleEnd <= currInfo.normalizedTime || currInfo.shortNameHash != _stateHash)
            {
                _scaleEndTrigger = false;
                DataListValueOp(unityAI.userData, _parameter, 20, 21, 22, unityAI);
                if (_endTriggerExit)
                {
                    return UAiEventState.ExitEvent;
                }
            }
        }

        //--播放结束，或者播放状态不对
        if (currInfo.normalizedTime >= 1f || currInfo.shortNameHash != _stateHash)
        {
            return UAiEventState.ExitEvent;
        }
        return UAiEventState.FrameRender | UAiEventState.Custom;
    }
}
