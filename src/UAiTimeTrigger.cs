/*
 * Schedules a one-shot AI trigger after a delay. FirstUpdate attaches a __UAiTimeTrigger__ and
 * exits at once. That component checks its deadline each frame, fires the trigger and then removes
 * itself. parameter[1] picks the clock: false uses fixed time, true uses real time.
 */
using UnityEngine;

public class UAiTimeTrigger : UnityAiIndicator {
	float _sleep;
	DataList _parameter;
	
	public override UAiEventState FirstUpdate(UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter)
	{
		__UAiTimeTrigger__ sleepComponent = unityAI.gameObject.AddComponent<__UAiTimeTrigger__>();
		sleepComponent.Init((float)parameter[0],(bool)parameter[1],parameter);
		
		return UAiEventState.ExitEvent;
	}

}


public class __UAiTimeTrigger__ : MonoBehaviour
{
	public float _waitTime;
	public float _endTime;
	public bool _update;
	public DataList _parameter;
	
	public void Init(float waitTime,bool update,DataList parameter)
	{
		_update = update;
		_waitTime = waitTime;
		_parameter = parameter;
		if (!_update)
		{
			_endTime = Time.fixedTime+_waitTime;
		}
		else
		{
			_endTime = Time.realtimeSinceStartup+_waitTime;
		}
	}

	void FixedUpdate()
	{
		if(!_update && _endTime<=Time.fixedTime)
		{
			Trigger();
		}
	}



	void Update()
	{
		if(_update && _endTime<=Time.realtimeSinceStartup)
		{
			Trigger();
		}
	}



	private void Trigger()
	{
		UnityAI unityAI = this.GetComponent<UnityAI>();
		if(unityAI!=null && unityAI.enabled)
		{
			unityAI.Trigger(GameEnum.TriggerSource.Event,(ThreadDefine.Trigger)(int)_parameter[2],(int)_parameter[3], null);
		}
		// The component is removed even when no enabled UnityAI is found, so the trigger is
		// dropped rather than retried.
		GameObject.Destroy(this);
	}
}
