/*
 * Moves a SelectMenu2 to a fixed challenge item while remembering the last other item that was
 * current, so that item can be returned to later.
 */
using UnityEngine;

public class TJ挑战模式按钮 : MonoBehaviour {
	public SelectMenu2 _区域;
	public SelectMenuItem _挑战关卡;




	// Use this for initialization
	void Start () {
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	private SelectMenuItem _currentNormal;

	public void SelectTo(){
		if(!_挑战关卡.Equals (_区域.current)){
			_currentNormal =  _区域.current;
		}
		_区域.ChangeSelect(_挑战关卡);
	}

	public GameObject GetCurrentNormaSelect(){
		if(!_挑战关卡.Equals(_区域.current)){
			_currentNormal = _区域.current;
		}
		// Null until some item other than the challenge item has been current at least once.
		return _currentNormal.gameObject;
	}

}
