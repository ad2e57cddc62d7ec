using AI.Enterprise.Contracts.Serialization.JsonConverters;
using AI.Domain.ScanSettings.Enums;
using AI.Enterprise.Models.Scan.Settings.BlackBox;
using AI.Enterprise.Models.Serialization.JsonConverters;
using Newtonsoft.Json;
using System;

namespace AI.Enterprise.Models.ProjectWizard;

/// <summary>
/// Project creation settings. Id is a Guid, so it defaults to Guid.Empty when not sent.
/// </summary>
public class CreateProjectSettingsModel
{
    /// <summary>
    /// Guid.Empty when the sender omits it.
    /// </summary>
    public Guid Id { get; set; }

    /// <summary>
    /// Название.
    /// </summary>
    [JsonConverter(typeof(WritingHtmlEscapeConverter))]
    public string Name { get; set; }

    /// <summary>
    /// Заращиваемые языки.
    /// </summary>
    public LegacyProgrammingLanguageGroup[] Languages { get; set; }

    /// <summary>
    /// Адрес сайта.
    /// </summary>
    public string ProjectUrl { get; set; }

    /// <summary>
    /// Параметры сканирования исходного кода.
    /// </summary>
    public WhiteBoxSettingsModel WhiteBox { get; set; }

    /// <summary>
    /// Настройки черного ящика применимы к проекту.
    /// </summary>
    public bool BlackBoxEnabled { get; set; }

    /// <summary>
    /// Параметры сканирования сайта снаружи.
    /// </summary>
    public BlackBoxSettingsBaseModel BlackBox { get; set; }

    /// <summary>
    /// The repository of the project's sources, when they come from version control.
    /// </summary>
    public SourceControlConnectionSettingsModel SourceControlSettings { get; set; }

    /// <summary>
    /// Who gets the reports after each scan; none sends no mail.
    /// </summary>
    public string[] ReportEmailRecipients { get; set; }

    /// <summary>
    /// Trims the free-text fields in place; call it before validating or storing so that names
    /// differing only by surrounding spaces match.
    /// </summary>
    public void TrimFields()
    {
        // The null-conditional keeps a missing value null instead of throwing; only leading and
        // trailing whitespace is removed.
        Name = Name?.Trim();
        // Trimmed the same way as Name; an all-space URL becomes an empty string, not null.
        ProjectUrl = ProjectUrl?.Trim();
    }
}
