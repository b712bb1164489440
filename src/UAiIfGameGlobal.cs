/*
 * Compares the global AI's userData slot in parameter 0 with parameter 1, using the operator in
 * parameter 2, and runs the Then or Else branch. A None result ends with no branch. The value
 * comes before the operator here, unlike UAiIfBaseDataSetUserData.
 */
using UnityEngine;

public class UAiIfGameGlobal : UnityAiIndicatorElse
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        int index = (int)parameter[0];
        DataUnit data1 = GameGlobal.unityAI.userData[index];
        DataUnit data2 = parameter[1];
        ValueOperation.Operation op = (ValueOperation.Operation)(int)parameter[2];
        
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
