/*
 * Parameterless exception that GetErrorExitCode maps to exit code 16.
 */
using System;

namespace AI.Common.Exceptions
{
    public class InvalidAutocheckHostException : Exception
    {
        public InvalidAutocheckHostException()
        {
        }
    }
}
