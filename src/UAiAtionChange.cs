/*
 * Plays an Animator state described by parameter keys 0 to 4 through UpdataPlayAnim, and during
 * its first phase checks a userData condition on each update. Once the condition holds, the play
 * data is replaced by the second description at keys 10 to 14. The event then moves to phase 1,
 * where it only keeps that animation running. Either phase ends the event when UpdataPlayAnim
 * returns false.
 */
using UnityEngine;

public class UAiAtionChange : UnityAIEvent
{
    private AnimState _animState;
    /// <summary>
    /// 0 while the condition is being watched, 1 after the switch to the second animation.
    /// </summary>
    private int state = 0;
    private AnimatorPlayerData _playData;
    private DataList _parameter;

    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        _playData = new AnimatorPlayerData();
        _playData.layer = (int)parameter[4];
        _playData.stateHash = (int)parameter[0];
        _playData.endType = (AnimEndType)((int)parameter[1]);
        _playData.endTypeHasStateHashId = (int)parameter[2];
        _playData.rePlay = (bool)parameter[3];
        _playData.animState = AnimState.Play;
        _parameter = parameter;
        return ReUpdate(unityAI, threadRealTime);

    }

    public override UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime)
    {
        switch (state)
        {
            // In phase 0 the switch and the play update happen in the same call, so the new
            // animation is first driven on the update that detects the condition.
            case 0:
                if(IsChange(unityAI, _parameter))
                {
                    _playData.animState = AnimState.Update;
                    _playData.layer = (int)_parameter[14];
                    _playData.stateHash = (int)_parameter[10];
                    _playData.endType = (AnimEndType)((int)_parameter[11]);
                    _playData.endTypeHasStateHashId = (int)_parameter[12];
                    _playData.rePlay = (bool)_parameter[13];
                    _playData.animState = AnimState.Play;
                    state = 1;
                }


                Debug.Log(_playData.animState);
                if (!UpdataPlayAnim(unityAI, ref _playData))     //--播放状态不对，或者播放结束
                {
                    return UAiEventState.ExitEvent;
                }
                break;
            case 1:
                if (!UpdataPlayAnim(unityAI, ref _playData))     //--播放状态不对，或者播放结束
                {
                    return UAiEventState.ExitEvent;
                }
                break;
        }


        return UAiEventState.FrameRender | UAiEventState.Custom;


    }

    private bool IsChange(UnityAI unityAI,DataList parameter)
    {
        // Compares userData[key -1] with the value at key -3 using the operation at key -2. It
        // counts a match when DataList.Cmp returns a value whose int is 0.
        int valueId = (int)parameter[-1];
        DataUnit left = unityAI.userData[valueId];
        DataUnit right = parameter[-3];
        ValueOperation.Operation ion = (ValueOperation.Operation)((int)parameter[-2]);
        if ((int)DataList.Cmp(left, ion, right, unityAI) == 0)
        {
            return true;
        }
        return false;
    }

}
