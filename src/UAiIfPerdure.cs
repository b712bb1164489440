/*
 * Compares the persistent data slot in parameter 0 with parameter 1, using the operator in
 * parameter 2, and runs Then or Else. A slot with no stored value is first seeded from the
 * GlobalAiBaseData defaults. IfResult performs the typed comparison and decides the branch.
 */
using UnityEngine;
using System;

public class UAiIfPerdure : UnityAiIndicatorElse
{
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        int index = (int)parameter[0];
        // Seeding ensures IfResult always finds a DataUnit at this index. It stores a Clone() of
        // the default entry.
        if(GameDataSave.currPerdureData.GetInputDataUnitNull(index) == null)
        {
            GameDataSave.currPerdureData[index] = GlobalAiBaseData.Instance._perdureData[index].Clone();
        }

        if (IfResult(unityAI, parameter))
        {
            return IpCtrlThen(unityAI, threadRealTime, parameter, groupParameter);
        }
        else
        {
            return IpCtrlElse(unityAI, threadRealTime, parameter, groupParameter);
        }
    }

    //---------------------------------------------------
    // 通常值是否符合条件
    //---------------------------------------------------
    public bool IfResult(UnityAI unityAI, DataList parameter)
    {
        int index = (int)parameter[0];
        DataUnit data1 = GameDataSave.currPerdureData[index];
        DataUnit data2 = parameter[1];
        ValueOperation.Operation op = (ValueOperation.Operation)(int)parameter[2];

        // The stored value's type decides how both sides are cast, so parameter 1 must convert to
        // that same type.
        switch (data1.valueType)
        {
            case DataList.ValueType.Bool:
                // Bool and String support only Equal and NotEqual; any other operator yields
                // false. For example, true compared with true under NotEqual gives false.
                if (op == ValueOperation.Operation.Equal && (bool)data1 == (bool)data2)
                {
                    return true;
                }
                else if (op == ValueOperation.Operation.NotEqual && (bool)data1 != (bool)data2)
                {
                    return true;
                }
                return false;

            // Int, Float, Enum and EnumBit use ValueOperation.Cmp. Enum and EnumBit are compared
            // as int.
            case DataList.ValueType.Int:
                if (ValueOperation.Cmp(op, (int)data1, (int)data2))
                {
                    return true;
                }
                return false;

            case DataList.ValueType.Float:
                if (ValueOperation.Cmp(op, (float)data1, (float)data2))
                {
                    return true;
                }
                return false;
            case DataList.ValueType.String:
                if (op == ValueOperation.Operation.Equal && ((string)data1).Equals((string)data2))
                {
                    return true;
                }
                else if (op == ValueOperation.Operation.NotEqual && !((string)data1).Equals((string)data2))
                {
                    return true;
                }
                return false;
            case DataList.ValueType.Enum:
                return ValueOperation.Cmp(op, (int)data1, (int)data2);
            case DataList.ValueType.EnumBit:
                return ValueOperation.Cmp(op, (int)data1, (int)data2);
        }
        // Value types not listed above never satisfy the condition, so they take the Else branch.
        return false;
    }
}
