/*
 * Log levels Info, Warning and Error, valued 0, 1 and 2.
 */
namespace InControl
{
	public enum LogMessageType
	{
		Info,
		Warning,
		Error
	}
}
