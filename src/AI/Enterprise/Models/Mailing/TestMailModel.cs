/*
 * Holds a request to send a test mail: SMTP settings, optional authentication and a recipient.
 * FillNullFields fills missing settings from a stored profile the same way the patch model does,
 * without profile name or compression, and never touches Id or EmailRecipient.
 */
using MessagePack;
using System;

namespace AI.Enterprise.Models.Mailing;

[MessagePackObject(keyAsPropertyName: false)]
public class TestMailModel
{
    [Key("id")]
    public Guid? Id { get; set; }
    [Key("authentication")]
    public MailAuthenticationPatchModel Authentication { get; set; }
    [Key("subject")]
    public string Subject { get; set; }
    [Key("smtpServerAddress")]
    public string SmtpServerAddress { get; set; }
    [Key("port")]
    public int? Port { get; set; }
    [Key("senderEmail")]
    public string SenderEmail { get; set; }
    [Key("enableSsl")]
    public bool? EnableSsl { get; set; }
    [Key("considerCertificateErrors")]
    public bool? ConsiderCertificateErrors { get; set; }
    [Key("emailRecipient")]
    public string EmailRecipient { get; set; }

    /// <summary>
    /// Fill only NULL fields in current class (<see cref="TestMailModel"/>) with values from another <see cref="MailProfileModel"/> object.
    /// </summary>
    /// <remarks>Any non-NULL values in current object WILL NOT CHANGED</remarks>
    public void FillNullFields(MailProfileModel mailProfileModel)
    {
        // A null source leaves everything as sent, so unset SMTP settings stay null.
        if (mailProfileModel == null)
        {
            return;
        }

        // Each ??= fills only a null member; a value sent in the request always takes precedence
        // over the stored one.
        Subject ??= mailProfileModel.Subject;
        SmtpServerAddress ??= mailProfileModel.SmtpServerAddress;
        Port ??= mailProfileModel.Port;
        SenderEmail ??= mailProfileModel.SenderEmail;

        // Authentication is handled only when the stored profile has one; otherwise a null request
        // Authentication stays null.
        var modelAuthentication = mailProfileModel.Authentication;
        if (modelAuthentication != null)
        {
            // A missing request authentication becomes a copy of the stored one. A partial one
            // keeps its sent members and takes the rest below, for example a new password with the
            // stored username.
            Authentication ??= new MailAuthenticationPatchModel
            {
                IsAuthRequired = modelAuthentication.IsAuthRequired,
                Username = modelAuthentication.Username,
                Password = modelAuthentication.Password
            };

            Authentication.IsAuthRequired ??= modelAuthentication.IsAuthRequired;
            Authentication.Username ??= modelAuthentication.Username;
            Authentication.Password ??= modelAuthentication.Password;
        }

        // Filled last but on their own; a sent false is not overwritten.
        EnableSsl ??= mailProfileModel.EnableSsl;
        ConsiderCertificateErrors ??= mailProfileModel.ConsiderCertificateErrors;
    }
}
