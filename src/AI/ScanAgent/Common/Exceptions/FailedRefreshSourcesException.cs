/*
 * Exception for a failure to refresh sources, with a message-only constructor and one that keeps
 * the cause.
 */
namespace AI.ScanAgent.Common.Exceptions
{
    public class FailedRefreshSourcesException : Exception
    {
        public FailedRefreshSourcesException(string message) : base(message)
        {
        }

        public FailedRefreshSourcesException(string message, Exception inner) : base(message, inner)
        {

        }
    }
}
