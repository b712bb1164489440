/*
 * Checks whether the saved player's _VIT is at least 10; CheckVITEvent also fires a UnityAI event
 * trigger when it is below 10.
 */
using UnityEngine;

public class CheckPlayer : MonoBehaviour 
{
	public bool EnoughVT()
	{
		return (GameDataSave.currPlayerData._VIT >= 10);
	}

	public bool UnlockMessage()
	{
		return true;
	}

	public bool CheckVITEvent()
	{
		if (GameDataSave.currPlayerData._VIT < 10)
		{
			GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件触发__体力不足);
			return false;
		}
		return true;
	}
}
