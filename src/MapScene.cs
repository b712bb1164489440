/*
 * Component with empty Start and Update that holds no state.
 */
using UnityEngine; 
using DataCenter;
using static ThreadDefine;
using static GameEnum;

public class MapScene : MonoBehaviour { //地圖場景管理
	void Start () {
		
	}

	void Update () {
		
	}
}
