/*
 * Reads five boolean flags from the event parameters and increments the matching counters on the
 * shared BalanceTrack instance, then exits in the same update.
 */
using UnityEngine;

public class ClearancAdd : UnityAIEvent {

	public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
	{
		// Without a BalanceTrack instance the flags are never read and nothing is counted.
		if (BalanceTrack.single == null) {
			return UAiEventState.ExitEvent;
		}

		bool bAdd_t = (bool)parameter[0];
		bool bAdd_j = (bool)parameter[1];
		bool bAdd_k = (bool)parameter[2];
		bool bAdd_be = (bool)parameter[3];
		bool bAdd_sk = (bool)parameter[4];
		
		if (bAdd_t) BalanceTrack.single._翻滚次数++;
		if (bAdd_j) BalanceTrack.single._跳跃次数++;
		if (bAdd_k) BalanceTrack.single._攻击次数++;
		if (bAdd_be) BalanceTrack.single._受击数++;
		if (bAdd_sk) BalanceTrack.single._场景杀++;

		return UAiEventState.ExitEvent;
	}
}
