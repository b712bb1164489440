/*
 * Compares one slot of the AI's base data with a configured value and continues on the then path
 * when the test holds, otherwise on the else path.
 */
using System;
using UnityEngine;

public class IfBaseDataUnityAi : UnityAiIndicatorElse
{
	public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
	{
		if (IfResult(unityAI, parameter))
			return IpCtrlThen(unityAI, threadRealTime, parameter, groupParameter);
		else
			return IpCtrlElse(unityAI, threadRealTime, parameter, groupParameter);
	}

	public bool IfResult(UnityAI unityAI, DataList parameter)
	{
		// Parameter 0 is the base-data index, 1 the value to compare against, and 2 the comparison
		// operation stored as an int.
		int index = (int) parameter[0];
		DataUnit unit = unityAI.baseData[index];
		DataUnit ture_value = parameter[1];
		ValueOperation.Operation t = (ValueOperation.Operation) (int) parameter[2];
		switch (unit.valueType)
		{
		// Bool and String slots honour only Equal and NotEqual; any other operation gives false.
		case DataList.ValueType.Bool:
			if (t == ValueOperation.Operation.Equal && (bool) unit == (bool) ture_value)
				return true;
			if (t == ValueOperation.Operation.NotEqual && (bool) unit != (bool) ture_value)
				return true;
			return false;

		case DataList.ValueType.Int:
			if (ValueOperation.Cmp(t, (int) unit, (int) ture_value))
				return true;
			return false;

		case DataList.ValueType.Float:
			if (ValueOperation.Cmp(t, (float) unit, (float) ture_value))
				return true;
			return false;

		case DataList.ValueType.String:
			if (t == ValueOperation.Operation.Equal && ((string) unit).Equals((string) ture_value))
				return true;
			if (t == ValueOperation.Operation.NotEqual && !((string) unit).Equals((string) ture_value))
				return true;
			return false;
			
		// Enum and EnumBit slots are compared through their int values with the same Cmp used for
		// Int.
		case DataList.ValueType.Enum:
			if (ValueOperation.Cmp(t, (int) unit, (int) ture_value))
				return true;
			return false;

		case DataList.ValueType.EnumBit:
			if (ValueOperation.Cmp(t, (int) unit, (int) ture_value))
				return true;
			return false;
		}

		// A value type not listed above gives false, so the else path runs.
		return false;
	}

}
