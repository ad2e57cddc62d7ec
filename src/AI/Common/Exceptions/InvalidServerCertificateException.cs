/*
 * A sealed, serializable exception that adds no data of its own; each constructor only hands a
 * message, inner exception or serialized state to Exception.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace AI.Common.Exceptions
{
    [Serializable]
    public sealed class InvalidServerCertificateException : Exception
    {
        public InvalidServerCertificateException()
        {
        }

        public InvalidServerCertificateException(string message)
            : base(message)
        {
        }

        public InvalidServerCertificateException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Rebuilds the exception from serialized state, used together with the Serializable
        /// attribute.
        /// </summary>
        public InvalidServerCertificateException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
