using Microsoft.Extensions.Configuration;

namespace AI.Enterprise.Configuration.Providers;

public static class ConfigurationExtensions
{
    /// <summary>
    /// Each call builds a new configurator over the given configuration.
    /// </summary>
    public static IConfigurator GetConfigurator(this IConfiguration configuration) => new Configurator(configuration);

    /// <summary>
    /// Creates configurator. Should be used where a CryptoProvider setup is required. 
    /// </summary>
    public static IConfigurator GetConfigurator(this IConfiguration configuration, ISettingsCryptoProvider cryptoProvider) => new Configurator(configuration, cryptoProvider);
} 
