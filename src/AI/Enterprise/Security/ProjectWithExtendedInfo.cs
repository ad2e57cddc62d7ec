using AI.Enterprise.Contracts.Model;
using AI.Enterprise.Security.Entities;
using Messages.DataContracts;
using Messages.DataContracts.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;
using AI.Domain.Permission;

namespace AI.Enterprise.Security
{
    /// <summary>
    /// Contains extra information - LastScan & PrevScan statistic.
    /// </summary>
    public class ProjectWithExtendedInfo : ProjectModel
    {
        /// <summary>
        /// Array of programming languages.
        /// </summary>
        [JsonProperty(ItemConverterType = typeof(StringEnumConverter))]
        public ProgrammingLanguage[] Languages { get; set; }

        /// <summary>
        /// Is current project pinned.
        /// </summary>
        public bool IsPinned { get; set; }

        /// <summary>
        /// Errors that occurred during the start of the last scan.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public ScanStartErrors ScanStartErrors { get; set; }

        /// <summary>
        /// Type of the application.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public ScanAppType ScanAppType { get; set; }

        /// <summary>
        /// Information about the last scan.
        /// </summary>
        public ExtendedScanStatisticModel LastScan { get; set; }

        /// <summary>
        /// Information about the scan preceding the last scan.
        /// </summary>
        public ExtendedScanStatisticModel PrevScan { get; set; }

        /// <summary>
        /// List of user permissions for the project.
        /// </summary>
        public IReadOnlyCollection<PermissionType> Permissions { get; set; }
    }
}
