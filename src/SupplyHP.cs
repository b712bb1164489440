/*
 * Excute heals a UnityAI at once by args[0] plus any genius bonus. It then reuses or adds one
 * SupplyHP, which waits args[1] scene time, adds args[2] HP per fixed step args[3] times, then
 * disables itself. Calling it again restarts the timer with new values. Argument types must match
 * the casts exactly.
 */
using UnityEngine;

public class SupplyHP : SceneNodeMonoBehaviour
{
	
	private float _frameConut;
	private int _fixedHp;
	private float _wait;
	private int _fixed;

	private UnityAI _unityAI;

	// Use this for initialization
	void Start () {
	
	
	}

	void FixedUpdate()
	{

		if (_wait > 0) {
			_wait -= sceneNodeTime;

			if (_wait > 0) {
				return;
			}

		}

		

		if (Time.fixedTime != 0) {

			_unityAI.HP += _fixedHp;
			_fixed--;

			if (_fixed <= 0) {
				enabled = false;
			}
		}
		
	}

	//等待 回复 回复次数
	static public void Excute (UnityAI unityAI, params object[] args)
	{


		int a =	(int)args [0];

		if(GameRuntime.Instance.playerGenius != null)
		{
			a += GameRuntime.Instance.playerGenius._提高血瓶的回复量;
		}


		unityAI.HP +=a;

		SupplyHP supplyHP = unityAI.gameObject.GetComponent<SupplyHP> ();
		if(supplyHP == null)
		{
			supplyHP = unityAI.gameObject.AddComponent<SupplyHP> ();
		}

		supplyHP._wait = (float)args [1];
		supplyHP._fixedHp = (int)args [2];
		supplyHP._fixed = (int)args [3];
		supplyHP._unityAI = unityAI;
		supplyHP.enabled = true;

		
	}
}
