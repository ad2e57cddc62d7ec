/*
 * Carries a mail profile's id, profile name and SMTP server address under MessagePack string keys,
 * without the other profile settings.
 */
using System;
using MessagePack;

namespace AI.Enterprise.Models.Mailing;

[MessagePackObject]
public class LightMailProfileModel
{
    [Key("id")] public Guid Id { get; set; }

    [Key("profileName")] public string? ProfileName { get; set; }

    [Key("smtpServerAddress")] public string? SmtpServerAddress { get; set; }
}
