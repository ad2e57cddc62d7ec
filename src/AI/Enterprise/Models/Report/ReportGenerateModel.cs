using Newtonsoft.Json;
using System;

namespace AI.Enterprise.Models.Report;

/// <summary>
/// Контракт на добавление и редактирование шаблона отчета.
/// </summary>
public class ReportGenerateModel : BaseReportGenerateModel
{
    /// <summary>
    /// Параметры отчета
    /// </summary>
    [JsonProperty("parameters")]
    public UserReportParametersModel Parameters { get; set; }

    /// <summary>
    /// A Guid that is not sent stays Guid.Empty.
    /// </summary>
    [JsonProperty("sessionId")]
    public Guid SessionId { get; set; }
}
