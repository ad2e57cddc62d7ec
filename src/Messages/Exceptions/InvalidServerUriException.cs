/*
 * A sealed exception marked Serializable that carries nothing beyond the base Exception; its
 * constructors cover no arguments, a message, a message with inner cause, and serialized state.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Messages.Exceptions
{
    [Serializable]
    public sealed class InvalidServerUriException : Exception
    {
        public InvalidServerUriException()
        {
        }

        public InvalidServerUriException(string message)
            : base(message)
        {
        }

        public InvalidServerUriException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Restores message and inner exception when the object is deserialized.
        /// </summary>
        public InvalidServerUriException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
