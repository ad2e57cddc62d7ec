/*
 * Result of a mail send: a success flag and the error text.
 */
namespace AI.Domain.Mailing
{
    public class MailSendResult
    {
        public bool Success { get; set; }
        public string ErrorMessage { get; set; }
    }
}
