/*
 * Sealed exception for an invalid reports folder, with a message-only constructor and one that
 * wraps a cause.
 */
namespace AI.ScanAgent.Common.Exceptions
{
    public sealed class InvalidReportsFolderException : Exception
    {
        public InvalidReportsFolderException(string message) : base(message)
        {
        }

        public InvalidReportsFolderException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
