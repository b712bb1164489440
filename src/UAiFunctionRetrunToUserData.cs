/*
 * Evaluates the function described by parameters 0, 1 and 3 through CalFunction and writes the
 * returned object into this AI's userData slot given by parameter 4.
 */
using UnityEngine;

//---------------------------------------------------
// 函数返回值到UserData
//---------------------------------------------------
public class UAiFunctionRetrunToUserData:UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        object ret = CalFunction(unityAI, parameter, 0, 1, 3);
        int userDataIndex = (int)parameter[4];
        DataUnit userData = unityAI.userData[userDataIndex];
        // Only the slot's Value is replaced; the DataUnit instance in userData stays the same.
        userData.Value = ret;
        return UAiEventState.ExitEvent;
    }
}
