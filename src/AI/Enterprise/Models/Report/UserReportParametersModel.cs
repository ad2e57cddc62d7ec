using Newtonsoft.Json;
using System;

namespace AI.Enterprise.Models.Report;

/// <summary>
/// Параметры отчета.
/// </summary>
public class UserReportParametersModel
{
    /// <summary>
    /// Параметры фильтрации уязвимостей.
    /// </summary>
    [JsonProperty("useFilters")]
    public bool UseFilters { get; set; }

    /// <summary>
    /// Включить data flow диаграммы.
    /// </summary>
    [JsonProperty("includeDFD")]
    public bool IncludeDFD { get; set; }

    /// <summary>
    /// Включить глоссарий.
    /// </summary>
    [JsonProperty("includeGlossary")]
    public bool IncludeGlossary { get; set; }

    /// <summary>
    /// Включить комментарии.
    /// </summary>
    [JsonProperty("includeComments")]
    public bool IncludeComments { get; set; }

    /// <summary>
    /// Идентификатор шаблона.
    /// </summary>
    [JsonProperty("reportTemplateId")]
    public Guid ReportTemplateId { get; set; }
}
