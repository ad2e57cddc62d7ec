using AI.Enterprise.Contracts.Serialization.JsonConverters;
using AI.Enterprise.Models.Serialization.JsonConverters;
using Newtonsoft.Json;

namespace AI.Enterprise.Models.Report;

/// <summary>
/// Контракт на добавление и изменение шаблона отчета.
/// </summary>
public class ReportTemplateUpsertModel
{
    /// <summary>
    /// Название шаблона.
    /// </summary>
    [JsonConverter(typeof(HtmlEscapeConverter))]
    public string Name { get; set; }

    /// <summary>
    /// Данные шаблона.
    /// </summary>
    public string Data { get; set; }

    /// <summary>
    /// Название выходного файла по-умолчанию.
    /// </summary>
    public string OutputFileName { get; set; }
}
