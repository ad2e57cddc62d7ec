/*
 * Sealed message-carrying exception that GetErrorExitCode maps to exit 17.
 */
using System;

namespace AI.Common.Exceptions
{
    public sealed class InvalidPoliciesException : Exception
    {
        public InvalidPoliciesException(string message) : base(message)
        {
        }
    }
}
