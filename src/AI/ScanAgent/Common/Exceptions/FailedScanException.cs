/*
 * Sealed exception with only a message, raised for a failed scan; it adds nothing to Exception.
 */
namespace AI.ScanAgent.Common.Exceptions;

public sealed class FailedScanException : Exception
{
    public FailedScanException(string message) : base(message)
    {
    }
}
