/*
 * Base JSON model for a project's source, shared by the File, Folder and VersionControl variants:
 * the source type as an enum name, the last update time, updater info, and a flag written as
 * isHidePathAndUserName.
 */
using System;

using Messages.DataContracts;
using Messages.DataContracts.VFS.Enums;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Contracts.Model.ProjectWizard
{
    public class ProjectSourceModel
    {
        [JsonProperty("sourceType"), JsonConverter(typeof(StringEnumConverter))]
        public SourceType SourceType { get; set; }

        [JsonProperty("lastDateTimeUpdate")]
        public DateTime LastDateTimeUpdate { get; set; }

        [JsonProperty("updaterInfo")]
        public UpdaterInfo? UpdaterInfo { get; set; }

        [JsonProperty("isHidePathAndUserName")]
        public bool IsHidePathAndUser { get; set; }
    }
}
