/*
 * Sealed exception with only a message, used for invalid policies; it adds no state.
 */
namespace AI.ScanAgent.Common.Exceptions;

public sealed class InvalidPoliciesException : Exception
{
    public InvalidPoliciesException(string message) : base(message)
    {
    }
}
