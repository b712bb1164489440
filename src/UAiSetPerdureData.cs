/*
 * Applies a value operation to the persistent save data entry named by parameter 0, using slots 0
 * to 2. If the entry is missing, it is first created from the default data.
 */
using SLua;
using UnityEngine;
using LuaInterface;

//数据赋值
[CallGenerate.SLua.Outside]
public class UAiSetPerdureData : UnityAIEvent
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        int idTemp = (int)parameter[0];
        // Seeds a missing save entry with a Clone of the GlobalAiBaseData default at the same
        // index, so DataListValueOp always finds an entry.
        if (GameDataSave.currPerdureData.GetInputDataUnitNull(idTemp) == null)
        {
            GameDataSave.currPerdureData[idTemp] = GlobalAiBaseData.Instance._perdureData[idTemp].Clone();

        }
        DataListValueOp(GameDataSave.currPerdureData, parameter, 0, 1, 2, unityAI);
        return UAiEventState.ExitEvent;
    }
}
