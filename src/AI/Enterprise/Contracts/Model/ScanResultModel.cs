/*
 * Defines scan result contracts: an extended statistic that adds a result id, date, progress and
 * threat level to ScanStatisticModel, a scan environment holding one component version, and the
 * request body for adding a scan to a project on a given date.
 */
using AI.Enterprise.Models.ScanResult;
using Messages.DataContracts.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace AI.Enterprise.Contracts.Model
{
    public class ExtendedScanStatisticModel : ScanStatisticModel
    {
        /// <summary>
        /// Nullable and sent under the key "id"; a statistic without a result writes that key as
        /// null.
        /// </summary>
        [JsonProperty("id")]
        public Guid? ScanResultId { get; set; }

        /// <summary>
        /// Date of scan.
        /// </summary>
        public DateTime? Date { get; set; }

        public ScanProgressModel Progress { get; set; }

        /// <summary>
        /// Written as the enum member name rather than its number.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public ThreatLevel ThreatLevel { get; set; }
    }

    public class ScanEnvironmentModel
    {
        [JsonProperty("installatorVersion")]
        public ComponentVersionModel InstallatorVersion { get; set; }
    }

    public class ComponentVersionModel
    {
        /// <summary>
        /// Both type and version are free strings; no version format is enforced.
        /// </summary>
        public string Type { get; set; }

        public string Version { get; set; }
    }

    public class ScanResultCreationModel
    {
        /// <summary>
        /// Identifier of the project in which the scan should be added.
        /// </summary>
        [JsonProperty("projectId")]
        public Guid ProjectId { get; set; }

        /// <summary>
        /// The date that the scan occurred.
        /// </summary>
        [JsonProperty("scanDate")]
        public DateTime ScanDate { get; set; }

        [JsonProperty("scanEnvironment")]
        public ScanEnvironmentModel ScanEnvironment { get; set; }
    }
}
