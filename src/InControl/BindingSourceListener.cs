/*
 * Contract with a Reset method and a Listen method that yields a BindingSource for a given device.
 */
namespace InControl
{
	// @cond nodoc
	public interface BindingSourceListener
	{
		void Reset();

		BindingSource Listen( BindingListenOptions listenOptions, InputDevice device );
	}
	// @endcond
}
