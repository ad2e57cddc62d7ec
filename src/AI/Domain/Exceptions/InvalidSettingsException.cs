/*
 * Sealed exception for settings text that fails JSON parsing, conversion or schema validation; it
 * carries a message and optionally the exception behind it.
 */
using System;

namespace AI.Domain.Exceptions
{
    public sealed class InvalidSettingsException : Exception
    {
        public InvalidSettingsException(string message)
            : base(message)
        {
        }

        public InvalidSettingsException(string message, Exception exception)
            : base(message, exception)
        {
        }
    }
}
