/*
 * Holds a partial mail profile update where each null member means keep the stored value.
 * FillNullFields fills those gaps from a stored MailProfileModel. MailProfileModel's patch
 * constructor needs Port set, which the merge supplies when the stored profile exists.
 */
using MessagePack;

namespace AI.Enterprise.Models.Mailing;

[MessagePackObject(keyAsPropertyName: false)]
public class MailProfilePatchModel
{
    [Key("authentication")]
    public MailAuthenticationPatchModel Authentication { get; set; }
    [Key("profileName")]
    public string ProfileName { get; set; }
    [Key("compressReport")]
    public bool? CompressReport { get; set; }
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

    /// <summary>
    /// Fill only NULL fields in current class (<see cref="MailProfilePatchModel"/>) with values from another <see cref="MailProfileModel"/> object.
    /// </summary>
    /// <remarks>Any non-NULL values in current object WILL NOT CHANGED</remarks>
    public void FillNullFields(MailProfileModel mailProfileModel)
    {
        // A null source leaves every member untouched, including a null Port.
        if (mailProfileModel == null)
        {
            return;
        }

        // ??= assigns only when the left side is null; for example, a null Port with a stored 587
        // becomes 587, while a sent 25 stays 25.
        CompressReport ??= mailProfileModel.CompressReport;
        ProfileName ??= mailProfileModel.ProfileName;
        Subject ??= mailProfileModel.Subject;
        SmtpServerAddress ??= mailProfileModel.SmtpServerAddress;
        Port ??= mailProfileModel.Port;
        SenderEmail ??= mailProfileModel.SenderEmail;

        // Authentication is touched only when the stored profile has one; otherwise a null patch
        // Authentication stays null.
        var modelAuthentication = mailProfileModel.Authentication;
        if (modelAuthentication != null)
        {
            // With no patch authentication, a copy of the stored one is made and the three lines
            // below change nothing. With a partial one, only its null members take stored values;
            // for example, a sent username with a null password keeps that username and gets the
            // stored password.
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

        // Also filled only when null, so a sent false is kept rather than replaced by the stored
        // true.
        EnableSsl ??= mailProfileModel.EnableSsl;
        ConsiderCertificateErrors ??= mailProfileModel.ConsiderCertificateErrors;
    }
}
