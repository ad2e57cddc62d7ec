/*
 * Report mailing settings: an on/off flag, an optional mail profile id and recipient addresses.
 */
using Newtonsoft.Json;
using System;

namespace AI.Enterprise.Models.ProjectWizard.ProjectSettingsModelItems;

public class MailingProjectSettingsModel
{
  [JsonProperty("enabled")]
  public bool Enabled { get; set; }

  [JsonProperty("mailProfileId")]
  public Guid? MailProfileId { get; set; }

  /// <summary>
  /// Starts as an empty array, so a new model never has null recipients.
  /// </summary>
  [JsonProperty("emailRecipients")]
  public string[] EmailRecipients { get; set; } = Array.Empty<string>();
}
