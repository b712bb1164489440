/*
 * Data-only component storing serializable trigger event definitions, each with names, channel
 * names and an enum value.
 */
using UnityEngine;

public class UAiTriggerEventDefine : MonoBehaviour {
	[System.Serializable]
	public struct EventDefine
	{
		public string _evenName;
		public string _enumEvenName;
		public StringArray _channelNames;
		public int _enumValue;
	}

	public string _cShrpEnumName;
	public string _cShrpFile;
	public EventDefine[] _eventDefine;
	public int _enumNum;
	
}
