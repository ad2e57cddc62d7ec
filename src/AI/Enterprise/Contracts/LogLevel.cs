/*
 * Log severities stored in a byte, with Undefined as the zero default, then Trace up to Fatal.
 */
namespace AI.Enterprise.Contracts
{
	public enum LogLevel : byte
	{
		Undefined = 0,
		Trace = 1,
		Debug = 2,
		Info = 3,
		Warn = 4,
		Error = 5,
		Fatal = 6
	}
}
