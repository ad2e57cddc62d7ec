/*
 * Exception thrown when a project settings file declares a version outside the accepted range; it
 * carries a message and an optional inner exception.
 */
using System;

namespace AI.Domain.Exceptions
{
    public class InvalidProjectSettingsVersionException : Exception
    {
        public InvalidProjectSettingsVersionException(string message)
            : base(message) { }

        public InvalidProjectSettingsVersionException(string message, Exception ex)
            : base(message, ex) { }
    }
}
