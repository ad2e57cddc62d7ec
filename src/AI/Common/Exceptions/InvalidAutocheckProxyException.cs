/*
 * Parameterless exception that GetErrorExitCode maps to exit code 15.
 */
using System;

namespace AI.Common.Exceptions
{
    public class InvalidAutocheckProxyException : Exception
    {
        public InvalidAutocheckProxyException()
        {
        }
    }
}
