using AI.Enterprise.Configuration.Containers;

namespace AI.Enterprise.Configuration;

/// <summary>
/// Settings section types; the names of the members are also used as section names.
/// </summary>
public enum ScopeType
{
    /// <summary>
    /// Не указано
    /// </summary>
    None,

    /// <summary>
    /// Сертификат, который отвечает за подключение к центру конфигурации
    /// </summary>
    ConfigurationCertificate,

    /// <summary>
    /// Настройки Jwt
    /// </summary>
    JwtSettings,

    /// <summary>
    /// Настройки ведения логов
    /// </summary>
    Logging,

    /// <summary>
    /// Настройки сервисов
    /// </summary>
    ServiceDiscovery,

    /// <summary>
    /// Настройки очереди сообщений
    /// </summary>
    QueueSettings,

    /// <summary>
    /// Настройки БД
    /// </summary>
    DatabaseSettings,

    /// <summary>
    /// Настройки времени жизни Jwt
    /// </summary>
    JwtLifetimes,

    /// <summary>
    /// Настройки сервиса AD
    /// </summary>
    ADSettings,

    /// <summary>
    /// Общие настройки Tracker
    /// </summary>
    TrackerSettings,

    /// <summary>
    /// Общие настройки для задач по загрузке данных
    /// </summary>
    UpdateBackgroundTasksSettings,

    /// <summary>
    /// Настройки FusServer
    /// </summary>
    FusServerSettings,

    /// <summary>
    /// Настройки WatchDog сервиса
    /// </summary>
    WatchdogSettings,

    /// <summary>
    /// Настройки проверки файла сертификата
    /// </summary>
    CertificateValidCheck,

    /// <summary>
    /// Конфигурация Kestrel-сервера (https)
    /// </summary>
    Kestrel,

    /// <summary>
    /// Прокси-сервер для переходов и скачиваний
    /// </summary>
    ProxySettings,

    /// <summary>
    /// Сертификат сервера
    /// </summary>
    InternalCertificate,

    /// <summary>
    /// Настройки проверки сертификата сервера
    /// </summary>
    InternalCertificateValidCheck,

    /// <summary>
    /// Настройки библиотеки материалов
    /// </summary>
    ScanSchedulerSettings,

    /// <summary>
    /// Сертификат для шифрования/дешифрования секретов
    /// </summary>
    VaultCredentials,

    /// <summary>
    /// Настройка источников получения информации об угрозах
    /// </summary>
    CveFeedSettings,

    /// <summary>
    /// Настройки Splunk
    /// </summary>
    SplunkSettings,

    /// <summary>
    /// Настройки ElasticSearch
    /// </summary>
    ElasticSearchSettings,

    /// <summary>
    /// Настройки очистки токенов
    /// </summary>
    RemoveExpiredTokenSettings,

    /// <summary>
    /// Настройки загрузки файлов
    /// </summary>
    FileStorageSettings,

    /// <summary>
    /// Настройки внешних провайдеров
    /// </summary>
    AuthProviders,

    /// <summary>
    /// Настройки SSO
    /// </summary>
    SSOSettings,

    /// <summary>
    /// Настройки докера
    /// </summary>
    DockerSettings,

    /// <summary>
    /// Is loaded by backend and filesStore.
    /// </summary>
    StorageSettings,

    /// <summary>
    /// Настройки кода авторизации
    /// </summary>
    AuthCodeSettings,

    /// <summary>
    /// Настройки логов
    /// </summary>
    FileLoggingSettings,

    /// <summary>
    /// Casgate
    /// </summary>
    CasgateSettings,

    /// <summary>
    /// Итемы из Settings
    /// </summary>
    IPAddresses,
}
