/*
 * Sealed exception with only a message, raised when a scan is stopped; it adds no state.
 */
namespace AI.ScanAgent.Common.Exceptions;

public sealed class ScanStoppedException : Exception
{
    public ScanStoppedException(string message) : base(message)
    {
    }
}
