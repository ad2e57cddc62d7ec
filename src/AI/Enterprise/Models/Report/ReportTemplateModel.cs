using AI.Domain.Report.Enums;
using AI.Enterprise.Models.User;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace AI.Enterprise.Models.Report;

/// <summary>
/// Контракт шаблона отчета.
/// </summary>
public class ReportTemplateModel
{
    /// <summary>
    /// Идентификатор шаблона.
    /// </summary>
    public Guid Id { get; set; }

    /// <summary>
    /// Название шаблона.
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Данные шаблона.
    /// </summary>
    public string Data { get; set; }

    /// <summary>
    /// Является ли шаблон неизменяемым.
    /// </summary>
    public bool IsReadOnly { get; set; }

    /// <summary>
    /// Является ли шаблон избранным.
    /// </summary>
    public bool IsFavorite { get; set; }

    /// <summary>
    /// Тип отчета.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public ReportType Type { get; set; }

    /// <summary>
    /// Название выходного файла по-умолчанию.
    /// </summary>
    public string OutputFileName { get; set; }

    /// <summary>
    /// Автор.
    /// </summary>
    public UserModel Creator { get; set; }

    /// <summary>
    /// Дата создания.
    /// </summary>
    public DateTime CreationDate { get; set; }
}
