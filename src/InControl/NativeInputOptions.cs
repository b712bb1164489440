/*
 * Sequential layout keeps the update rate and the two flags in declared order for marshaling.
 */
using System.Runtime.InteropServices;


namespace InControl
{
	[StructLayout( LayoutKind.Sequential )]
	public struct NativeInputOptions
	{
		public ushort updateRate;
		public bool enableXInput;
		public bool preventSleep;
	}
}
