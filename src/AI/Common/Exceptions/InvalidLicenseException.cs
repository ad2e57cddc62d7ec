/*
 * Message-carrying exception that GetErrorExitCode maps to exit code 3.
 */
using System;

namespace AI.Common.Exceptions
{
    public class InvalidLicenseException : Exception
    {
        public InvalidLicenseException(string message) : base(message)
        {
        }
    }
}
