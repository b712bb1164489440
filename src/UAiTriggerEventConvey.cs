/*
 * Conditionally forwards the trigger that started the current group. It compares the caller's
 * userData slot parameter[0] with parameter[1], using the operation in parameter[2]. On success it
 * re-fires lastTriggerGroup's trigger type to thread parameter[10]. Parameters 11 to 13 choose
 * whether to leave the group afterwards, whether to fire through the trigger-power lookup, and
 * whether to use channel 0 instead of the original channel.
 */
using UnityEngine;

public class UAiTriggerEventConvey : UAiIfUserData {
	public override UAiEventState FirstUpdate(UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter)
	{
		int index = (int)parameter[0];
		DataUnit leftValue = unityAI.userData[index];
		DataUnit rightValue = parameter[1];
		ValueOperation.Operation operation = (ValueOperation.Operation)((int)parameter[2]);
		
		// The comparison follows the stored value's type. Bool and String handle only Equal and
		// NotEqual; any other operation, or an unlisted type, falls through to ExitEvent without
		// firing.
		switch(leftValue.valueType)
		{
			case DataList.ValueType.Bool:
			if(operation == ValueOperation.Operation.Equal && (bool)leftValue==(bool)rightValue)
			{
				return TriggerEvent(unityAI,threadRealTime,parameter,groupParameter);
			}
			else if(operation == ValueOperation.Operation.NotEqual && (bool)leftValue!=(bool)rightValue)
			{
				return TriggerEvent(unityAI,threadRealTime,parameter,groupParameter);
			}
			break;
			
			case DataList.ValueType.Int:
			if(ValueOperation.Cmp(operation,(int)leftValue,(int)rightValue))
			{
				return TriggerEvent(unityAI,threadRealTime,parameter,groupParameter);
			}
			break;
			
			case DataList.ValueType.Float:
			if(ValueOperation.Cmp(operation,(float)leftValue,(float)rightValue))
			{
				return TriggerEvent(unityAI,threadRealTime,parameter,groupParameter);
			}
			break;

			case DataList.ValueType.String:
			if(operation == ValueOperation.Operation.Equal && ((string)leftValue).Equals((string)rightValue))
			{
				return TriggerEvent(unityAI,threadRealTime,parameter,groupParameter);
			}
			else if(operation == ValueOperation.Operation.NotEqual && !((string)leftValue).Equals((string)rightValue))
			{
				return TriggerEvent(unityAI,threadRealTime,parameter,groupParameter);
			}
			break;

			// Enum and EnumBit values are compared as plain ints through the same Cmp used for
			// Int.
			case DataList.ValueType.Enum:
			if(ValueOperation.Cmp(operation,(int)leftValue,(int)rightValue))
			{
				return TriggerEvent(unityAI,threadRealTime,parameter,groupParameter);
			}
			break;

			case DataList.ValueType.EnumBit:
			if(ValueOperation.Cmp(operation,(int)leftValue,(int)rightValue))
			{
				return TriggerEvent(unityAI,threadRealTime,parameter,groupParameter);
			}
			break;
		}
		
		
		return UAiEventState.ExitEvent;
	}
	

	UAiEventState TriggerEvent(UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter)
	{
		// Without a recorded trigger there is no type or channel to forward, so nothing fires.
		if(threadRealTime.lastTriggerGroup==null)
		{
			return UAiEventState.ExitEvent;
		}

		bool exitGroup = (bool)parameter[11];
		bool doPowerTrigger = (bool)parameter[12];
		bool notSelf = (bool)parameter[13];
		int threadID = (int)parameter[10];
		int channel;
		if(notSelf)
		{
			channel = 0;
		}
		else
		{
			channel = threadRealTime.lastTriggerGroup._channel;
		}

		if(doPowerTrigger)
		{
			AiThreadRealTime powerTriggerThreadRealTime = unityAI.GetTriggerPower(threadRealTime.lastTriggerGroup._triggerType,channel);
			// The power path fires only when the thread found for that type and channel is the
			// target thread; otherwise the event exits without triggering.
			if(powerTriggerThreadRealTime==null || powerTriggerThreadRealTime.threadID != threadID)
			{
				return UAiEventState.ExitEvent;
			}
			powerTriggerThreadRealTime.Trigger(GameEnum.TriggerSource.Event,unityAI,threadRealTime.lastTriggerGroup._triggerType,channel,groupParameter);
		}
		else
		{
			unityAI.Trigger(GameEnum.TriggerSource.Event,threadID,threadRealTime.lastTriggerGroup._triggerType,channel,groupParameter);
		}
		
		if(exitGroup)
		{
			return UAiEventState.ExitGroup;
		}
		else
		{
			return UAiEventState.ExitEvent;
		}
	}
}
