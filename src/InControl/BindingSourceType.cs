/*
 * Tags a binding source as device, key, mouse, unknown device, or None.
 */
namespace InControl
{
	// @cond nodoc
	public enum BindingSourceType
	{
		None,
		DeviceBindingSource,
		KeyBindingSource,
		MouseBindingSource,
		UnknownDeviceBindingSource
	}
	// @endcond
}
