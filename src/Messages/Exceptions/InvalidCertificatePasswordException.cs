/*
 * Thrown for a wrong certificate password; it carries only the message text.
 */
using System;

namespace Messages.Exceptions
{
    public sealed class InvalidCertificatePasswordException : Exception
    {
        public InvalidCertificatePasswordException(string message)
            : base(message)
        {
        }
    }
}
