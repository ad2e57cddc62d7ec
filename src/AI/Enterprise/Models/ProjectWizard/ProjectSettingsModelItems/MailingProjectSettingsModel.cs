/*
 * Holds a project's mailing switch, optional mail profile id and recipient list under camelCase
 * JSON names; the list starts empty rather than null.
 */
using System;
using Newtonsoft.Json;

namespace AI.Enterprise.Models.ProjectWizard.ProjectSettingsModelItems;

public class MailingProjectSettingsModel
{
    [JsonProperty("enabled")]
    public bool Enabled { get; set; }
        
    [JsonProperty("mailProfileId")]
    public Guid? MailProfileId { get; set; }

    [JsonProperty("emailRecipients")]
    public string?[] EmailRecipients { get; set; } = Array.Empty<string>();
}
