/*
 * Exception that carries a process exit code in ExitCode and uses the code's decimal text as its
 * message, so code 22 gives the message "22".
 */
using System;

namespace AI.Common.Exceptions
{
    public sealed class EnvironmentExitException : Exception
    {
        public EnvironmentExitException(int exitCode) : base(exitCode.ToString())
        {
            ExitCode = exitCode;
        }

        public EnvironmentExitException(int exitCode, Exception innerException) : base(exitCode.ToString(), innerException)
        {
            ExitCode = exitCode;
        }

        public int ExitCode { get; set; }
    }
}
