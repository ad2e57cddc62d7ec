/*
 * Thrown for a certificate that is not accepted; it carries only its message.
 */
using System;

namespace Messages.Exceptions
{
    public sealed class InvalidCertificateException : Exception
    {
        public InvalidCertificateException(string message)
            : base(message)
        {
        }
    }
}
