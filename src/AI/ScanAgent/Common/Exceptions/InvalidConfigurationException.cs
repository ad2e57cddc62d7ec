/*
 * Exception for invalid configuration, with a message-only constructor and one that wraps an inner
 * cause.
 */
namespace AI.ScanAgent.Common.Exceptions
{
    public class InvalidConfigurationException : Exception
    {
        public InvalidConfigurationException(string message) : base(message)
        {
        }

        public InvalidConfigurationException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
