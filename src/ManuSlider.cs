/*
 * Steps a slider left or right from directional input. It ignores input until _lockInputTime has
 * passed since the last accepted input, measured in real time so time scale has no effect.
 */
using UnityEngine;
using UnityEngine.UI;
using KopiLua;	
public class ManuSlider : MonoBehaviourInput
{
	public Slider _slider;
	public float _lockInputTime = 0.15f;
	public float _changeValue = 0.1f;
	
	private float _lockInputTimeEnd;
	
	private void Start()
	{
		
	}
	
	private void Update()
	{
		
	}

	public void SelectLeft()
	{
        // Each step moves by _changeValue and clamps to 0–1: 0.05 − 0.1 gives 0.
        _slider.value -= _changeValue;
		if(_slider.value < 0f){
			_slider.value = 0f;
		}
	}

	public void SelectRight()
	{
        _slider.value += _changeValue;
		if(_slider.value > 1f){
			_slider.value = 1f;
		}
	}
	
	public override void Input(InputControlService.InputCode inputCode)
	{
		if(_lockInputTimeEnd > Time.realtimeSinceStartup){
			return;
		}
		// The lock starts before the switch, so Up, Down and None input also uses it up: 0.15 s
		// allows about 6 steps per second.
		_lockInputTimeEnd = Time.realtimeSinceStartup + _lockInputTime;
		switch(inputCode){
            case InputControlService.InputCode.Left: SelectLeft(); break;
            case InputControlService.InputCode.Right: SelectRight(); break;
            case InputControlService.InputCode.Up: break;
			case InputControlService.InputCode.Down: break;
			case InputControlService.InputCode.None: return;			
		}
	}

	public float value{
		get{
			return _slider.value;
		}
		set{
			_slider.value = value;
		}
	}
}
