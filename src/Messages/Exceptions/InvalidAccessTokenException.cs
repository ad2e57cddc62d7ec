/*
 * Thrown when an access token is rejected; it carries only its message.
 */
using System;

namespace Messages.Exceptions
{
    public sealed class InvalidAccessTokenException : Exception
    {
        public InvalidAccessTokenException(string message)
            : base(message)
        {
        }
    }
}
