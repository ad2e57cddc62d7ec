using AI.Enterprise.Models.ProjectWizard.ProjectSettingsModelItems.Source;
using AI.Enterprise.Models.Serialization.JsonConverters;

using Newtonsoft.Json;

using System;

namespace AI.Enterprise.Models.PreviousVersion.ProjectWizard.ProjectSettingsModelItems
{
    /// <summary>
    /// Extends the update form with information on the latest source re-upload.
    /// </summary>
    [Obsolete]
    public class ProjectSettingsModel : ProjectSettingsUpdatedModel
    {
        /// <summary>
        /// Info about latest project sources update (if sources was re-uploaded).
        /// </summary>
        [JsonProperty("sourceUpdateInfo")]
        public ProjectSourceUpdateInfoModel SourceUpdateInfo { get; set; }
    }
}
