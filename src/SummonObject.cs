/*
 * Ties a summoned object to its master UnityAI and moves either one in the x-y plane while each
 * keeps its own z. Permission to swap is read from the master's SummonObjectM.
 */
using UnityEngine;
using static GameEnum;

public class SummonObject : MonoBehaviour {
	
	public UnityAI _masterAi;

	public GameObject GetMasterGameObject()
	{
		return _masterAi.gameObject;
	}

	public Transform GetMasterTransform(){
		return _masterAi.transform;
	}

	/// <summary>
	/// Returns false when there is no master or it has no SummonObjectM, so switching defaults to
	/// off.
	/// </summary>
	public bool GetAllowSwitch()
	{
		if(_masterAi!=null){
			SummonObjectM som = _masterAi.GetComponent<SummonObjectM>();
			if(som!=null){
				return som.GetAllowSwitch();
			}
		}
		return false;
	}

	public void SwitchPos()
	{
		Vector3 p1 = _masterAi.transform.position;
		Vector3 p2 = transform.position;

		_masterAi.transform.position = new Vector3(p2.x,p2.y ,p1.z);
		transform.position = new Vector3(p1.x,p1.y,p2.z);
	}

	public void GotoMyPos()
	{
		Vector3 p1 = transform.position;
		_masterAi.transform.position = new Vector3(p1.x,p1.y ,_masterAi.transform.position.z);
	}

	public void GotoMasterPos()
	{
		transform.position = new Vector3(_masterAi.transform.position.x,_masterAi.transform.position.y,transform.position.z);
	}
}
