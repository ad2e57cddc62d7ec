/*
 * Exception for a failure to send a report email, with parameterless, message and
 * message-plus-cause constructors; the parameterless one keeps Exception's default message.
 */
namespace AI.ScanAgent.Common.Exceptions
{
    public class ReportEmailSendingException : Exception
    {
        public ReportEmailSendingException() : base()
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
