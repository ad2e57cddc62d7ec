/*
 * Exception with only a message, raised when a scan has been dequeued; it adds no state.
 */
namespace AI.ScanAgent.Common.Exceptions
{
    public class ScanDequeuedException : Exception
    {
        public ScanDequeuedException(string message) : base(message)
        {
        }
    }
}
