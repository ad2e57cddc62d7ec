/*
 * A stored mail profile: its id, an optional credentials reference, a report compression flag, the
 * subject, and SMTP connection details, all serialized with MessagePack by string keys. Unlike
 * MailSettings, it holds no recipients and no inline credentials, only a CredentialsId that may be
 * null.
 */
using MessagePack;

namespace AI.Domain.Mailing
{
    [MessagePackObject]
    public class MailProfile
    {
        [Key("id")]
        public Guid Id { get; set; }
        [Key("credentialsId")]
        public Guid? CredentialsId { get; set; }
        [Key("compressReport")]
        public bool CompressReport { get; set; }
        [Key("profileName")]
        public string? ProfileName { get; set; }
        [Key("subject")]
        public string? Subject { get; set; }
        [Key("smtpServerAddress")]
        public string? SmtpServerAddress { get; set; }
        [Key("port")]
        public int Port { get; set; }
        [Key("senderEmail")]
        public string? SenderEmail { get; set; }
        [Key("enableSsl")]
        public bool EnableSsl { get; set; }
        [Key("considerCertificateErrors")]
        public bool ConsiderCertificateErrors { get; set; }
    }
}
