/*
 * Contract that reads a control's float value and bool state from a given InputDevice.
 */
namespace InControl
{
	public interface InputControlSource
	{
		float GetValue( InputDevice inputDevice );

		bool GetState( InputDevice inputDevice );
	}
}
