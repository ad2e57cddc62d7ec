/*
 * Sealed exception with only a message, raised when a scan of the project is already running.
 */
namespace AI.ScanAgent.Common.Exceptions
{
    public sealed class ProjectScanIsAlreadyRunningException : Exception
    {
        public ProjectScanIsAlreadyRunningException(string message) : base(message)
        {
        }
    }
}
