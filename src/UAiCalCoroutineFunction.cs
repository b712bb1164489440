/*
 * Starts a coroutine through CalFunctionCoroutine with slots 0, 1 and 3 and a fresh
 * CoroutineState. If one started and slot 4 is true, the event stays active until the state
 * reports done. Otherwise the event ends at once and the coroutine continues alone.
 */
using UnityEngine;

public class UAiCalCoroutineFunction : UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        _state = new CoroutineState();
        _syn = CalFunctionCoroutine(unityAI, parameter, 0, 1, 3, _state);
        
        if(_syn != null )
        {
            bool awaitExit = (bool)parameter[4];
            if (awaitExit)
            {
                return ReUpdate(unityAI, threadRealTime);
            }
        }

        return UAiEventState.ExitEvent;
    }


    public override UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime)
    {
        if (_state.IsDone())
        {
            return UAiEventState.ExitEvent;
        }

        return UAiEventState.Update | UAiEventState.Interrupt | UAiEventState.Back;
    }

    public override void InterruptUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime)
    {
        // Stops every coroutine on the UnityAI behaviour, not only the one started here.
        unityAI.StopAllCoroutines();
    }

    Coroutine _syn;
    CoroutineState _state;
}
