/*
 * Base request for generating output for one project. The scan result id is nullable, so it may be
 * omitted; a locale string and optional vulnerability filters come with it.
 */
using Newtonsoft.Json;
using System;

namespace AI.Enterprise.Models.Report;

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
