/// <summary>
/// Sets the state of a thread: slot 0 the thread id (-1 the thread running this step), slot 1 the
/// AiThreadRealTime.ThreadState. Threads left suspended or awaiting orders run again through it.
/// </summary>
public class AiThreadCtrl : UnityAIEvent
{
    public enum Index
    {
        threadId = 0,
        threadState = 1,
    }

    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        int threadId = (int)parameter[(int)Index.threadId];
        AiThreadRealTime.ThreadState state = (AiThreadRealTime.ThreadState)(int)parameter[(int)Index.threadState];
        AiThreadRealTime thread;
        if (threadId == -1)
        {
            thread = threadRealTime;
        }
        else if (unityAI._mainThread.threadID == threadId)
        {
            thread = unityAI._mainThread;
        }
        else
        {
            thread = unityAI.FindThread(threadId);
        }
        if (thread != null)
        {
            thread.SetThreadState(state, unityAI, threadRealTime);
        }
        return UAiEventState.ExitEvent;
    }
}
