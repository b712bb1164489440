// Stand-in for the InControl input library: the game pad (InputDevice). There is no pad hardware here: whoever
// plays the player's part sets the pad's control values with SetControlValue and reads its motors.
using System.Collections.Generic;

namespace InControl
{
	public class InputDevice
	{
		readonly Dictionary<InputControlType, InputControl> _controls = new Dictionary<InputControlType, InputControl>();
		float _leftMotor;
		float _rightMotor;

		public InputControl GetControl(InputControlType controlType)
		{
			InputControl control;
			if (!_controls.TryGetValue(controlType, out control))
			{
				control = new InputControl();
				_controls.Add(controlType, control);
			}
			return control;
		}

		public void Vibrate(float leftMotor, float rightMotor)
		{
			_leftMotor = leftMotor;
			_rightMotor = rightMotor;
		}

		public void StopVibration()
		{
			_leftMotor = 0f;
			_rightMotor = 0f;
		}

		/// <summary>
		/// Stand-in only: moves a control of the pad (buttons 0 or 1, sticks and analog axes -1..1).
		/// It holds the value until set again.
		/// </summary>
		public void SetControlValue(InputControlType controlType, float value)
		{
			GetControl(controlType)._value = value;
		}

		/// <summary>
		/// Stand-in only: the left motor's strength as last set by Vibrate (0 after StopVibration).
		/// </summary>
		public float LeftMotor
		{
			get { return _leftMotor; }
		}

		/// <summary>
		/// Stand-in only: the right motor's strength as last set by Vibrate (0 after StopVibration).
		/// </summary>
		public float RightMotor
		{
			get { return _rightMotor; }
		}
	}
}
