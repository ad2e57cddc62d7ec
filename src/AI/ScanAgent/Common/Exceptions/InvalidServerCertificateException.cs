/*
 * Sealed, [Serializable] exception for a rejected server certificate. Besides the usual
 * parameterless, message and message-plus-cause constructors, it has the
 * SerializationInfo/StreamingContext constructor that runtime serialization calls to rebuild the
 * exception.
 */
using System.Runtime.Serialization;

namespace AI.ScanAgent.Common.Exceptions
{
    [Serializable]
    public sealed class InvalidServerCertificateException : Exception
    {
        public InvalidServerCertificateException()
        {
        }

        public InvalidServerCertificateException(string message) : base(message)
        {
        }

        public InvalidServerCertificateException(string message, Exception inner) : base(message, inner)
        {
        }

        public InvalidServerCertificateException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
