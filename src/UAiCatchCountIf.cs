/*
 * Branches on a CatchManage count. If parameter 0's object has a CatchManage whose catchCount is
 * at least parameter 1, the then-branch runs. A missing object or component, or a lower count,
 * runs the else-branch.
 */
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// 敌人数量判断
/// </summary>
public class UAiCatchCountIf : UnityAiIndicatorElse
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        UnityObjectData unityObjectData = parameter[0] as UnityObjectData;
        GameObject objParam = unityObjectData.obj;
        if (objParam != null)
        {
            CatchManage catch_manage = objParam.GetComponent<CatchManage>();
            if (catch_manage != null)
            {
                if (catch_manage.catchCount >= ((IntData)parameter[1]).Value)
                {
                    return IpCtrlThen(unityAI, threadRealTime, parameter, groupParameter);
                }
            }
        }
        return IpCtrlElse(unityAI, threadRealTime, parameter, groupParameter);
    }
}
