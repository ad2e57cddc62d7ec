/*
 * Sealed exception whose only constructor takes an inner exception together with the message.
 */
namespace AI.ScanAgent.Common.Exceptions;

public sealed class InvalidProgrammingLanguageException : Exception
{
    public InvalidProgrammingLanguageException(string message, Exception inner) : base(message, inner)
    {
    }
}
