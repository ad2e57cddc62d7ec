/*
 * Holds a stored SMTP mail profile in MessagePack form. The patch constructor builds a full
 * profile from a MailProfilePatchModel: missing flags become false and Authentication is always
 * set. TrimFields then strips whitespace from the four text fields.
 */
using System;
using AI.Domain.Mailing;
using MessagePack;

namespace AI.Enterprise.Models.Mailing;

[MessagePackObject(keyAsPropertyName: false)]
public class MailProfileModel
{
    [Key("authentication")]
    public MailAuthentication Authentication { get; set; }

    [Key("id")]
    public Guid Id { get; set; }
    [Key("credentialsId")]
    public Guid? CredentialsId { get; set; }
    [Key("profileName")]
    public string ProfileName { get; set; }
    [Key("compressReport")]
    public bool CompressReport { get; set; }
    [Key("subject")]
    public string Subject { get; set; }
    [Key("smtpServerAddress")]
    public string SmtpServerAddress { get; set; }
    [Key("port")]
    public int Port { get; set; }
    [Key("senderEmail")]
    public string SenderEmail { get; set; }
    [Key("enableSsl")]
    public bool EnableSsl { get; set; }
    [Key("considerCertificateErrors")]
    public bool ConsiderCertificateErrors { get; set; }

    /// <summary>
    /// Leaves every member at its default, including a null Authentication, unlike the patch
    /// constructor.
    /// </summary>
    public MailProfileModel() { }

    public MailProfileModel(MailProfilePatchModel mailProfilePatchModel)
    {
        // A null patch returns at once, leaving the same state as the parameterless constructor,
        // Authentication included.
        if (mailProfilePatchModel == null)
        {
            return;
        }

        // Id and CredentialsId are never copied from the patch and keep their defaults.
        ProfileName = mailProfilePatchModel.ProfileName;
        // GetValueOrDefault turns a missing flag into false; for example, a patch without
        // compressReport gives CompressReport false.
        CompressReport = mailProfilePatchModel.CompressReport.GetValueOrDefault();
        Subject = mailProfilePatchModel.Subject;
        SmtpServerAddress = mailProfilePatchModel.SmtpServerAddress;
        // Reads Value, not GetValueOrDefault, so a null Port throws InvalidOperationException;
        // Port must be set first, for example by FillNullFields.
        Port = mailProfilePatchModel.Port.Value;
        SenderEmail = mailProfilePatchModel.SenderEmail;
        EnableSsl = mailProfilePatchModel.EnableSsl.GetValueOrDefault();
        ConsiderCertificateErrors = mailProfilePatchModel.ConsiderCertificateErrors.GetValueOrDefault();
        // A null IsAuthRequired in the patch becomes false; username and password are copied as
        // given and may be null.
        if (mailProfilePatchModel.Authentication != null)
        {
            var auth = mailProfilePatchModel.Authentication;
            Authentication = new MailAuthentication
            {
                IsAuthRequired = auth.IsAuthRequired.GetValueOrDefault(),
                Username = auth.Username,
                Password = auth.Password
            };
        }
        // Reached only when the patch had no authentication object. The default turns
        // authentication off with empty strings, so any non-null patch leaves Authentication
        // non-null.
        if (Authentication == null)
        {
            var defaultAuthentication = new MailAuthentication
            {
                IsAuthRequired = false,
                Username = string.Empty,
                Password = string.Empty
            };
            Authentication = defaultAuthentication;
        }
    }

    /// <summary>
    /// This method will remove whitespaces on current model
    /// </summary>
    public void TrimFields()
    {
        // All four strings must be non-null, because calling Trim on null throws
        // NullReferenceException.
        ProfileName = ProfileName.Trim();
        Subject = Subject.Trim();
        SmtpServerAddress = SmtpServerAddress.Trim();
        SenderEmail = SenderEmail.Trim();
    }
}
