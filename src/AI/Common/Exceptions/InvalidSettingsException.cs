/*
 * Thrown by ProjectSettingsValidator; GetErrorExitCode maps it to exit 5.
 */
using System;

namespace AI.Common.Exceptions
{
    public sealed class InvalidSettingsException : Exception
    {
        public InvalidSettingsException(string message) : base(message)
        {
        }
    }
}
