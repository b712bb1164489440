/*
 * Compares this AI's own userData slot in parameter 0 with parameter 1, using the operator in
 * parameter 2. A Then result runs IpCtrlThen, Else runs IpCtrlElse, and None ends with no branch.
 */
using UnityEngine;

public class UAiIfUserData : UnityAiIndicatorElse
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        int index = (int)parameter[0];
        DataUnit data1 = unityAI.userData[index];
        DataUnit data2 = parameter[1];
        ValueOperation.Operation op = (ValueOperation.Operation)(int)parameter[2];
        // The AI is passed to Cmp along with the values and operator.
        DataList.CmpResult cmpRet = DataList.Cmp(data1, op, data2,unityAI);
        switch(cmpRet)
        {
            case DataList.CmpResult.Then:
                return IpCtrlThen(unityAI, threadRealTime, parameter, groupParameter);
            case DataList.CmpResult.Else:
                return IpCtrlElse(unityAI, threadRealTime, parameter, groupParameter);
            case DataList.CmpResult.None:
                break;
        }
        return UAiEventState.ExitEvent;
    }
}
