/*
 * Four uint version parts (major, minor, patch, build), kept in that order by sequential layout.
 */
using System.Runtime.InteropServices;


namespace InControl
{
	[StructLayout( LayoutKind.Sequential )]
	public struct NativeVersionInfo
	{
		public uint major;
		public uint minor;
		public uint patch;
		public uint build;
	}
}
