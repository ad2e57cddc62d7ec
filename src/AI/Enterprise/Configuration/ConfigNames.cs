/*
 * Holds configuration key and section names as string constants, each equal to its own identifier
 * except JwtLifetimesName, whose value is "JwtLifetimes".
 */
using AI.Enterprise.Configuration.Containers;

namespace AI.Enterprise.Configuration
{
    /// <summary>
    /// Класс - константа с названиями секций конфигурации
    /// </summary>
    public static class ConfigNames
    {
        public const string ApplicationName = "ApplicationName";
        public const string ApiName = "ApiName";
        /// <summary>
        /// DatabaseSettings, CasgateSettings, ServiceDiscovery, QueueSettings and JwtSettings equal
        /// the names of the ScopeType members of the same name.
        /// </summary>
        public const string DatabaseSettings = "DatabaseSettings";
        public const string CasgateSettings = "CasgateSettings";
        public const string Internal = "Internal";
        public const string ConnectionString = "ConnectionString";
        public const string ServiceDiscovery = "ServiceDiscovery";
        public const string QueueSettings = "QueueSettings";
        public const string JwtSettings = "JwtSettings";
        public const string JwtLifetimesName = "JwtLifetimes";
        /// <summary>
        /// UserName and Password match keys listed for DatabaseSettings and CasgateSettings in
        /// EncryptedParametersContainer; QueueSettings lists "Username" there instead.
        /// </summary>
        public const string UserName = "UserName";
        public const string Password = "Password";

        public const string ConfigurationCertificate = "ConfigurationCertificate";
        public const string InternalCertificate = "InternalCertificate";
        public const string UseInternalCertificate = "UseInternalCertificate";

        public const string FileStorageSettings = "FileStorageSettings";

        public const string ScanSchedulerSettings = "ScanSchedulerSettings";

        public const string IPAddresses = "IPAddresses";
    }
}
