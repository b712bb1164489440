/*
 * Pairs log text with its LogMessageType of Info, Warning or Error.
 */
namespace InControl
{
	public struct LogMessage
	{
		public string text;
		public LogMessageType type;
	}
}
