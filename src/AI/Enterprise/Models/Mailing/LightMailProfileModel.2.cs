/*
 * Holds a short mail profile view, MessagePack only, with id, profile name and SMTP server.
 */
using System;
using MessagePack;

namespace AI.Enterprise.Models.Mailing;

[MessagePackObject]
public class LightMailProfileModel
{
    [Key("id")]
    public Guid Id { get; set; }
    [Key("profileName")]
    public string ProfileName { get; set; }
    [Key("smtpServerAddress")]
    public string SmtpServerAddress { get; set; }
}
