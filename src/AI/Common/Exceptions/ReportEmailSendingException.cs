/*
 * An unsealed exception whose three constructors pass an optional message and inner exception to
 * Exception; it has no serialization constructor.
 */
using System;

namespace AI.Common.Exceptions
{
    public class ReportEmailSendingException : Exception
    {
        public ReportEmailSendingException()
        {
        }

        public ReportEmailSendingException(string message) : base(message)
        {
        }

        public ReportEmailSendingException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
