/*
 * Extends the base project model with extra data for display: programming languages, a pinned
 * flag, scan-start errors, application type, statistics for the last two scans and permissions.
 * Newtonsoft.Json writes each enum-typed member as its name rather than its number.
 */
using AI.Enterprise.Contracts.Model;
using AI.Domain.Permission;
using AI.Enterprise.Models.ScanResult;
using MessagePack;
using Messages.DataContracts;
using Messages.DataContracts.Enums;
using Messages.DataContracts.PmTaint;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;

namespace AI.Enterprise.Models.Project
{
    public class ProjectWithExtendedInfoModel : ProjectModel
    {
        /// <summary>
        /// ItemConverterType applies the converter to every array element, so each language is
        /// written as a string.
        /// </summary>
        [JsonProperty(ItemConverterType = typeof(StringEnumConverter))]
        public ProgrammingLanguage[] Languages { get; set; }

        public bool IsPinned { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public ScanStartErrorType ScanStartErrors { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public ScanAppType ScanAppType { get; set; }
        public ExtendedScanStatisticModel LastScan { get; set; }
        public ExtendedScanStatisticModel PrevScan { get; set; }
        public IReadOnlyCollection<PermissionType> Permissions { get; set; }
    }
}
