/*
 * Copies one group parameter into this AI's userData slot given by parameter 1. The source is
 * named by the string in parameter 0.
 */
using UnityEngine;

//---------------------------------------------------
// 组参数到用户数据
//---------------------------------------------------
public class UAiGroupParamToUserData:UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        if (groupParameter != null)
        {
            DataUnit src;
            string data = (string)parameter[0];
            // "@2" reads groupParameter[2] by index; any other text, such as "hp", reads it by
            // key. An empty string ends the event without copying.
            if(data.Length>0)
            {
                if (data[0] == '@')
                {
                    data = data.Substring(1);
                    src = groupParameter[int.Parse(data)];
                }
                else
                {
                    src = groupParameter[data];
                }
            }
            else
            {
                return UAiEventState.ExitEvent;
            }
            DataUnit dest = unityAI.userData[(int)parameter[1]];
            // Passing dest._id keeps the destination slot's id while its value comes from the
            // source.
            DataUnit.Voluation(dest, src, dest._id);
        }
        return UAiEventState.ExitEvent;
    }
}
