/*
 * Complete mail configuration that serves as both message settings and sender settings through its
 * two interfaces, serialized with MessagePack by string keys.
 */
using MessagePack;

namespace AI.Domain.Mailing
{
    [MessagePackObject]
    public class MailSettings : IMailMessageSettings, IMailSenderSettings
    {
        [Key("authentication")]
        public MailAuthentication Authentication { get; set; }

        [Key("smtpServerAddress")]
        public string SmtpServerAddress { get; set; }

        /// <summary>
        /// Nullable, so a port that is absent stays distinct from zero.
        /// </summary>
        [Key("port")]
        public int? Port { get; set; }

        [Key("enableSsl")]
        public bool EnableSsl { get; set; }

        [Key("considerCertificateErrors")]
        public bool ConsiderCertificateErrors { get; set; }

        [Key("subject")]
        public string Subject { get; set; }

        [Key("senderEmail")]
        public string SenderEmail { get; set; }
        
        /// <summary>
        /// A plain array, left null unless assigned.
        /// </summary>
        [Key("emailRecipients")]
        public string[] EmailRecipients { get; set; }
    }
}
