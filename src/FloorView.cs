/*
 * Clamps the object to the ground plane y = 0 every frame and tells UnityAI when it lands on or
 * leaves that plane; _hasFloor makes SetOnFloor fire only when the state changes. It also keeps
 * _预览影子 at y = 0.
 */
using UnityEngine;

public class FloorView : MonoBehaviour 
{
	private UnityAI _unityAI = null ;

	void Awake()
	{
		_unityAI = GetComponent<UnityAI> ();
	}

	private bool _hasFloor = false ;
	public Transform _预览影子 = null ;
	void Start () 
	{
	
	}
	

	void Update () 
	{
	    if (transform.position.y < 0)
		{
			if (_hasFloor == false)
			{
				_hasFloor = true ;
				_unityAI.SetOnFloor(true);
			}
			transform.position = new Vector3 (transform.position.x , 0 ,transform.position.z);
		}

		if (transform.position.y == 0 && _hasFloor == false)
		{
			_hasFloor = true ;
			_unityAI.SetOnFloor(true);
		}
		if (transform.position.y > 0 && _hasFloor == true)
		{
			_hasFloor = false ;
			_unityAI.SetOnFloor(false);
		}
		if (_预览影子 != null)
		{
			_预览影子.position = new Vector3 (_预览影子.position.x , 0 ,_预览影子.position.z);

		}
	}
}
