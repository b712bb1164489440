/*
 * Resets the world rotation to zero in LateUpdate, after other updates, so the object stays
 * upright whatever its parent does.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeveLUp : MonoBehaviour {
	
	private Vector3 _eulerAngles;
	void Awake()
	{  
		_eulerAngles = new Vector3();
	}

	void Start()
	{

	}

	void Update()
	{
		
	}
	
	void LateUpdate()
	{
		transform.transform.eulerAngles = _eulerAngles;
	}
}
