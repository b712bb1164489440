/*
 * Holds the flag that SummonObject.GetAllowSwitch reads; it is false until set.
 */
using UnityEngine;

public class SummonObjectM : MonoBehaviour {

	private bool _allowSwtch = false;

	public bool GetAllowSwitch()
	{
		return _allowSwtch;
	}

	public void SetAllowSwitch(bool a)
	{
		_allowSwtch = a;
	}
}
