/*
 * Plays one hero action in a preview. The action set comes from the sid in parameter 0, and the
 * action id comes from the static s_viewAtion table at position parameter 1, or from
 * s_singleAtionId when that is set. As in the action-card event, an ActPlay item plays an Animator
 * state with two normalised-time value operations. An Indicator item jumps, calls or exits a group
 * on a chosen AI thread. The statics are shared by every instance, so changing them affects every
 * later preview.
 */
using UnityEngine;


public class UAiAtionViewPlay : UnityAIEvent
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
    /// <summary>
    /// Set to parameter 1 on each FirstUpdate, even when the sid matches no action set.
    /// </summary>
    public static int s_currentViewPos;
    /// <summary>
    /// Position parameter 1 indexes this table, so with five entries it must be 0 to 4 unless a
    /// single action is set.
    /// </summary>
    public static int[] s_viewAtion = new int[] { 1,2,3,4,5 };
    public static int s_singleAtionId = -1;     //--单个动作，值不为-1时有效
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        int sid = (int)parameter[0];
        int pId = (int)parameter[1];
        s_currentViewPos = pId;
        ActionSystemData.HeroAction heroAction = ActionSystemData.GetHeroActionForHeroNameSid(sid);
        if (heroAction == null)
        {
            return UAiEventState.ExitEvent;
        }
        int id;
        if(s_singleAtionId==-1)
        {
            id = s_viewAtion[pId];
        }
        else
        {
            // The single-action path needs a HeroViewCtrl on the AI and calls its RestPos before
            // playing.
            unityAI.GetComponent<HeroViewCtrl>().RestPos();
            id = s_singleAtionId;
        }
        ActionSystemData.ActionItem cmd = heroAction.GetActionItem(id);
        if (cmd != null)
        {
            switch (cmd.aiType)
            {
                case ActionSystemData.ActionItem.AiType.ActPlay:
                    return Player(unityAI, threadRealTime, cmd.data, groupParameter);
                case ActionSystemData.ActionItem.AiType.Indicator:
                    return Indicator(unityAI, threadRealTime, cmd.data, groupParameter);
            }
        }

        return UAiEventState.ExitEvent;
    }

    public UAiEventState Indicator(UnityAI unityAI,AiThreadRealTime threadRealTime, DataList parameter,DataList groupParameter)
    {
        // The id at key -100 is matched against the main thread, then the sub threads in order; no
        // match ends the event.
        int threadId = (int)parameter[-100];
        AiThreadRealTime thread = null;
        if (unityAI._mainThread.threadID == threadId)
        {
            thread = unityAI._mainThread;
        }
        else
        {
            for(int i =0;i!=unityAI._subThread.Length;i++)
            {
                if(unityAI._subThread[i].threadID == threadId)
                {
                    thread = unityAI._subThread[i];
                    break;
                }
            }
        }
        if (thread != null)
        {
            return IpCtrl(unityAI,thread,parameter, null);
        }
        return UAiEventState.ExitEvent;
    }

    public UAiEventState IpCtrl(UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter, DataList groupParameter)
    {

        // Indicator type, address and channel sit at keys -1, -2 and -3 of the item data.
        UnityAiIndicator.IPtype ipType = (UnityAiIndicator.IPtype)(int)(parameter[-1]);
        int IpAddr = (int)parameter[-2];
        int channel = (int)parameter[-3];

        return IpCtrl(unityAI, threadRealTime, ipType, IpAddr, channel, groupParameter);
    }

    public UAiEventState IpCtrl(UnityAI unityAI, AiThreadRealTime threadRealTime, UnityAiIndicator.IPtype ipType, int gIP,int channle, DataList groupParameter)
    {
        // None, an unknown type, or a jump or call that fails falls through to ExitEvent.
        switch (ipType)
        {
            case UnityAiIndicator.IPtype.None:
                break;
            case UnityAiIndicator.IPtype.Jmp:
            case UnityAiIndicator.IPtype.ThreadJmp:
                {
                    // The event at the front of the thread's mainExecute is interrupted first
                    // unless Equals reports it to be this event, and this happens even if the jump
                    // fails.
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
                        // Jmp reports the Jmp state, and ThreadJmp reports ExitEvent after the
                        // thread has moved.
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
                        // The plain Call adds ExitEvent to the Call flag, while ThreadCall returns
                        // Call alone.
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
        // Key 2 false replays from normalised time 0; true leaves the start time to the Animator's
        // default Play behaviour.
        if (!normalizedTime)
        {
            _animator.Play(_stateHash, _statlayer, 0);
        }
        else
        {    
            _animator.Play(_stateHash, _statlayer);
        }

        _parameter = parameter;
        // A start mark of 0 runs the key 10 to 12 operation immediately and clears its flag, so
        // ReUpdate skips it.
        if (_scaleStart == 0)
        {
            DataListValueOp(unityAI.userData, parameter, 10, 11, 12, unityAI);
            _scaleStartTrigger = false;
        }
        return UAiEventState.FrameRender | UAiEventState.Custom;
    }

    public override UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime)
    {
        // Marks are tested only outside transitions, and a different shortNameHash counts as
        // passing them. Key 1 must therefore be a short-name hash, or the first ReUpdate ends the
        // event.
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
            // Example: with marks 0.5 and 0.9 and key 5 true, the end operation at keys 20 to 22
            // runs near 0.9 and the event ends there instead of at 1.0.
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
        if (currInfo.normalizedTime >= 1f || currInfo.shortNameHash!=_stateHash)
        {
            return UAiEventState.ExitEvent;
        }
        return UAiEventState.FrameRender | UAiEventState.Custom;
    }
}
