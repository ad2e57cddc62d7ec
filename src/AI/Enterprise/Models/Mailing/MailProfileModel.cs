/*
 * Holds a full mail profile for MessagePack, created either empty or from a MailProfilePatchModel.
 * The patch constructor turns null switches into false and a missing authentication block into one
 * that requires no login and has empty credentials. TrimFields then strips surrounding whitespace
 * from the four text fields.
 */
using System;
using AI.Domain.Mailing;
using MessagePack;

namespace AI.Enterprise.Models.Mailing;

[MessagePackObject]
public class MailProfileModel
{
    public MailProfileModel()
    { }
    
    /// <summary>
    /// Copies the patch field by field; Id and CredentialsId are not touched here and keep their
    /// defaults.
    /// </summary>
    public MailProfileModel(MailProfilePatchModel mailProfilePatchModel)
    {
        // A null patch leaves every property at its default, including a null Authentication,
        // because the fallback below is never reached.
        if (mailProfilePatchModel == null) return;
            
        ProfileName = mailProfilePatchModel.ProfileName;
        CompressReport = mailProfilePatchModel.CompressReport ?? false;
        Subject = mailProfilePatchModel.Subject;
        SmtpServerAddress = mailProfilePatchModel.SmtpServerAddress;
        // The patch must carry a Port: a null one makes .Value throw InvalidOperationException,
        // since this field has no fallback.
        Port = mailProfilePatchModel.Port!.Value;
        SenderEmail = mailProfilePatchModel.SenderEmail;
        EnableSsl = mailProfilePatchModel.EnableSsl ?? false;
        ConsiderCertificateErrors = mailProfilePatchModel.ConsiderCertificateErrors ?? false;

        // The property pattern binds the nested patch only when it is non-null; its null
        // IsAuthRequired becomes false, while username and password are copied as given.
        if (mailProfilePatchModel.Authentication is { } authPatchModel)
        {
            Authentication = new MailAuthentication
            {
                IsAuthRequired = authPatchModel.IsAuthRequired ?? false,
                Username = authPatchModel.Username,
                Password = authPatchModel.Password,
            };
        }

        // Reached when the patch had no authentication block, so a profile built from a non-null
        // patch always ends with a non-null Authentication.
        if (Authentication is null)
        {
            var authentication = new MailAuthentication
            {
                IsAuthRequired = false,
                Username = string.Empty,
                Password = string.Empty
            };
            Authentication = authentication;
        }
    }
    [Key("authentication")]
    public MailAuthentication? Authentication { get; set; }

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
    /// Calls Trim on each field without null checks, so any of the four being null throws
    /// NullReferenceException; call it only on a populated profile.
    /// </summary>
    public void TrimFields()
    {
        ProfileName = ProfileName.Trim();
        Subject = Subject.Trim();
        SmtpServerAddress = SmtpServerAddress.Trim();
        SenderEmail = SenderEmail.Trim();
    }
}
