using AI.Domain.ScanSettings.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;

namespace AI.Enterprise.Models.Report;

/// <summary>
/// Параметры отчета.
/// </summary>
public class UserReportFiltersModel
{
    /// <summary>
    /// Идентификаторы типов уязвимости.
    /// </summary>
    [JsonProperty("types")]
    public IReadOnlyCollection<string> ByVulnerabilityTypes { get; set; }

    /// <summary>
    /// Уровень угрозы - высокий.
    /// </summary>
    [JsonProperty("levelHigh")]
    public bool? WithHighLevel { get; set; }

    /// <summary>
    /// Уровень угрозы - средний.
    /// </summary>
    [JsonProperty("levelMedium")]
    public bool? WithMediumLevel { get; set; }

    /// <summary>
    /// Уровень угрозы - низкий.
    /// </summary>
    [JsonProperty("levelLow")]
    public bool? WithLowLevel { get; set; }

    /// <summary>
    /// Уровень угрозы - потенциальный.
    /// </summary>
    [JsonProperty("levelPotential")]
    public bool? WithPotentialLevel { get; set; }

    /// <summary>
    /// Статус уязвимости - не определен.
    /// </summary>
    [JsonProperty("statusUndefined")]
    public bool? WithUndefinedStatus { get; set; }

    /// <summary>
    /// Статус уязвимости - подтвержден.
    /// </summary>
    [JsonProperty("statusConfirmed")]
    public bool? WithConfirmedStatus { get; set; }

    /// <summary>
    /// Статус уязвимости - автоматически подтвержден
    /// </summary>
    [JsonProperty("statusConfirmedAuto")]
    public bool? WithConfirmedAutoStatus { get; set; }

    /// <summary>
    /// Статус уязвимости - отклонен.
    /// </summary>
    [JsonProperty("statusRejected")]
    public bool? WithRejectedStatus { get; set; }

    /// <summary>
    /// Способ обнаружения - через точку входа.
    /// </summary>
    [JsonProperty("modeEntryPoint")]
    public bool? WithFoundFromEntryPoint { get; set; }

    /// <summary>
    /// Способ обнаружения - через публичный метод.
    /// </summary>
    [JsonProperty("modePublicMethods")]
    public bool? WithFoundFromPublicMethods { get; set; }

    /// <summary>
    /// Способ обнаружения - через основную функцию.
    /// </summary>
    [JsonProperty("modeRootFunction")]
    public bool? WithFoundFromRootFunction { get; set; }

    /// <summary>
    /// Способ обнаружения - другой.
    /// </summary>
    [JsonProperty("modeOthers")]
    public bool? WithFoundFromOther { get; set; }

    /// <summary>
    /// Статус нахождения уязвимости в текущем сканировании.
    /// </summary>
    [JsonProperty("foundThisScan")]
    public bool? WithFoundInCurrentScan { get; set; }

    /// <summary>
    /// Статус нахождения уязвимости в предыдущем сканировании.
    /// </summary>
    [JsonProperty("foundPrevScan")]
    public bool? WithFoundInPreviousScan { get; set; }

    /// <summary>
    /// Уязвимости с условиями.
    /// </summary>
    [JsonProperty("conditional")]
    public bool? WithConditions { get; set; }

    /// <summary>
    /// Уязвимости без условий.
    /// </summary>
    [JsonProperty("nonConditional")]
    public bool? WithoutConditions { get; set; }

    /// <summary>
    /// Подавленные уязвимости.
    /// </summary>
    [JsonProperty("suppressed")]
    public bool? WithSuppressed { get; set; }

    /// <summary>
    /// Неподавленные уязвимости.
    /// </summary>
    [JsonProperty("nonSuppressed")]
    public bool? WithNonSuppressed { get; set; }

    /// <summary>
    /// Подозрительные уязвимости.
    /// </summary>
    [JsonProperty("suspected")]
    public bool? WithSuspected { get; set; }

    /// <summary>
    /// Уязвимости второго уровня.
    /// </summary>
    [JsonProperty("secondLevel")]
    public bool? WithSecondOrdered { get; set; }

    /// <summary>
    /// Уязвимости, в которых нельзя указать местоположение для исправления.
    /// </summary>
    [JsonProperty("noPlaceToFix")]
    public bool? WithoutPlaceToFix { get; set; }

    /// <summary>
    /// Уязвимости, помеченные как избранные.
    /// </summary>
    [JsonProperty("onlyFavorite")]
    public bool? WithOnlyFavorite { get; set; }

    /// <summary>
    /// Типы групп анализаторов.
    /// </summary>
    [JsonProperty("scanModules", ItemConverterType = typeof(StringEnumConverter))]
    public ScanModuleType[] ScanModules { get; set; }

    /// <summary>
    /// Количество данных для отображения.
    /// </summary>
    [JsonProperty("limit")]
    public int? Limit { get; set; }

    /// <summary>
    /// Типы групп языков.
    /// </summary>
    [JsonProperty("languages", ItemConverterType = typeof(StringEnumConverter))]
    public ProgrammingLanguageGroup[] Languages { get; set; }
}
