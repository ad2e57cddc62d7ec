/*
 * Shared report request fields. ScanResultId is nullable and stays null when absent, a missing
 * projectId deserializes as Guid.Empty, and Filters stays null when not sent.
 */
using Newtonsoft.Json;

using System;

namespace AI.Enterprise.Models.PreviousVersion.Report
{
    public class BaseReportGenerateModel
    {
        [JsonProperty("scanResultId")]
        public Guid? ScanResultId { get; set; }

        [JsonProperty("projectId")]
        public Guid ProjectId { get; set; }

        [JsonProperty("localeId")]
        public string LocaleId { get; set; }

        [JsonProperty("filters")]
        public UserReportFiltersModel Filters { get; set; }
    }
}
