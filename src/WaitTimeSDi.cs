using UnityEngine;

/// <summary>
/// Waits until the smoothed frame deltas added since FirstUpdate reach the time in the first
/// parameter, then exits.
/// </summary>
public class WaitTimeSDi : UnityAIEvent {
    private float _time;
    private float _pass;
	public override UAiEventState FirstUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
	{
        _time =parameter[0];
        _pass = 0;
		return UAiEventState.Update;
	}

	public override UAiEventState ReUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime)
	{
        // With a wait of 0.5 and steady deltas of 0.25, the sum reaches 0.5 and exits on the
        // second ReUpdate.
        _pass += Time.smoothDeltaTime;
        if (_pass >=_time)
        {
           return UAiEventState.ExitEvent;
        }
		return UAiEventState.Update;
	}
}
