using System.Collections.Generic;

namespace AI.Enterprise.Configuration.ConfigurationContracts;

/// <summary>
/// Класс <see cref="ConfigurationSettings"/>,
/// настройки конфигурации
/// </summary>
public class ConfigurationSettings
{
    /// <summary>
    /// Использовать ли Consul для конфигурации
    /// </summary>
    public bool UseConsul { get; set; } = true;

    /// <summary>
    /// Использовать ли кэш, если Consul недоступен
    /// </summary>
    public bool UseCache { get; set; }

    /// <summary>
    /// Кастомные конфиг файлы
    /// </summary>
    public IReadOnlyCollection<CustomConfigurationFile> CustomConfigs { get; set; }
}
