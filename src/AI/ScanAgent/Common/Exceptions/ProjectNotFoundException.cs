/*
 * Exception for a project that cannot be found, with a message-only constructor and one that wraps
 * a cause.
 */
namespace AI.ScanAgent.Common.Exceptions
{
    public class ProjectNotFoundException : Exception
    {
        public ProjectNotFoundException(string message) : base(message)
        {
        }

        public ProjectNotFoundException(string message, Exception ex) : base(message, ex)
        {
        }

    }
}
