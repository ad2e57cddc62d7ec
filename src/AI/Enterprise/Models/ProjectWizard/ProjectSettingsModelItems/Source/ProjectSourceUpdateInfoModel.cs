/*
 * Records when project sources were last updated and, optionally, who made the update.
 */
using Newtonsoft.Json;
using System;

namespace AI.Enterprise.Models.ProjectWizard.ProjectSettingsModelItems.Source;

public class ProjectSourceUpdateInfoModel
{
  [JsonProperty("lastDateTimeUpdate")]
  public DateTime LastDateTimeUpdate { get; set; }

  [JsonProperty("updaterInfo")]
  public UpdaterInfoModel? UpdaterInfo { get; set; }
}
