namespace InControl
{
	// @cond nodoc
	public enum InputDeviceClass
	{
		/// <summary>
		/// Unknown is zero, the default when no class is set.
		/// </summary>
		Unknown,
		Keyboard,
		Mouse,
		Controller,
		Remote,
		FlightStick
	}
	// @endcond
}
