// Stand-in for the InControl input library: the names of a game pad's controls (InputControlType), only
// those the game binds.
namespace InControl
{
	public enum InputControlType
	{
		None,

		LeftStickUp,
		LeftStickDown,
		LeftStickLeft,
		LeftStickRight,

		DPadUp,
		DPadDown,
		DPadLeft,
		DPadRight,

		Action1,
		Action2,
		Action3,
		Action4,

		LeftBumper,
		RightBumper,

		Back,
		Start,
		View,
		Menu,
		Share,
		Options,

		Button0,
		Button1,
		Button2,
		Button3,
		Button4,
		Button5,
		Button6,
		Button11,

		Analog0,
		Analog1,
		Analog4,
		Analog5,
	}
}
