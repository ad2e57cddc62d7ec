/*
 * Exception for an invalid log level, with a message-only constructor and one that wraps a cause.
 */
namespace AI.ScanAgent.Common.Exceptions
{
    public class InvalidLogLevelException : Exception
    {
        public InvalidLogLevelException(string message) : base(message)
        {
        }

        public InvalidLogLevelException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
