/*
 * Parameterless exception that GetErrorExitCode maps to exit code 14.
 */
using System;

namespace AI.Common.Exceptions
{
    public class InvalidAutocheckAuthenticationException : Exception
    {
        public InvalidAutocheckAuthenticationException()
        {
        }
    }
}
