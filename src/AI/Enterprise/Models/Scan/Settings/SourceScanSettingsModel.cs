/*
 * Holds source scan settings: a target name, a SourceType, and the repository URL and branch kept
 * in SourceControlScanSettingsModel.
 */
using Messages.DataContracts.VFS.Enums;
using Newtonsoft.Json;

namespace AI.Enterprise.Models.Scan.Settings
{
    public class SourceScanSettingsModel
    {
        [JsonProperty("scanTargetName")]
        public string ScanTargetName { get; set; }

        /// <summary>
        /// Unlike the other enum fields in these models it has no StringEnumConverter, so with
        /// default settings it is written as a number.
        /// </summary>
        [JsonProperty("sourceType")]
        public SourceType SourceType { get; set; }

        [JsonProperty("vcsSettings")]
        public SourceControlScanSettingsModel VcsSettings { get; set; }
    }

    public class SourceControlScanSettingsModel
    {
        [JsonProperty("repositoryUrl")]
        public string RepositoryUrl { get; set; }

        [JsonProperty("branch")]
        public string Branch { get; set; }
    }
}
