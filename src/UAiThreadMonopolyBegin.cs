/// <summary>
/// Gives the current thread exclusive control of an AI's threads. It builds a ThreadMonopoly naming
/// that thread, copies three flags from slots 0 to 2, and installs it on the UnityAI, replacing any
/// earlier one. When the third flag is set, the main thread and each sub thread other than the
/// current one are put into awaitOrders at once. UAiThreadMonopolyEnd clears it, and both updates
/// exit immediately.
/// </summary>
public class UAiThreadMonopolyBegin : UnityAIEvent {
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter) {
        UnityAI.ThreadMonopoly monopoly = new UnityAI.ThreadMonopoly();
        monopoly._monopolyThread = threadRealTime;

        //数据处理
        {
            monopoly._disableOtherThreadlTrigger = (bool)parameter[0]; //是否禁用所有其他线程trigger检查（包括脚本指令行中的trigger），当前线程不受影响
            monopoly._disableSelfThreadTrigger = (bool)parameter[1];       // 是否禁用本线程trigger检查
            monopoly._otherThreadSetWaitComd = (bool)parameter[2]; //是否将其他任务线程挂起
            if(monopoly._otherThreadSetWaitComd) {
                if(unityAI._mainThread.threadID != threadRealTime.threadID) {
                    unityAI._mainThread.SetThreadState(AiThreadRealTime.ThreadState.awaitOrders, unityAI, threadRealTime);
                }

                for(int i = 0; i != unityAI._subThread.Length; ++i) {
                    if(unityAI._subThread[i].threadID != threadRealTime.threadID) {
                        unityAI._subThread[i].SetThreadState(AiThreadRealTime.ThreadState.awaitOrders, unityAI, threadRealTime);
                    }
                }
            }
        }

        unityAI.threadMonopoly = monopoly;

        return UAiEventState.ExitEvent;
    }

    public override UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime) {
        return UAiEventState.ExitEvent;
    }
}
