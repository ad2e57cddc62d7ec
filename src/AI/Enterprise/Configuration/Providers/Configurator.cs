/*
 * Adapts an IConfiguration to IConfigurator by passing each getter on to the configuration
 * extension of the same name. The Consul helper's connection test gets the Consul address and
 * token through this interface.
 */
using AI.Enterprise.Configuration.Extensions;
using Microsoft.Extensions.Configuration;

namespace AI.Enterprise.Configuration.Providers;

/// <summary>
/// Reads the values through the configuration extensions, so each call sees the current
/// configuration.
/// </summary>
public class Configurator : IConfigurator
{
    /// <summary>
    /// With this constructor CryptoProvider stays null.
    /// </summary>
    public Configurator(IConfiguration configuration)
    {
        Configuration = configuration;
    }

    /// <summary>
    /// Chains to the first constructor, so Configuration is set before the crypto provider.
    /// </summary>
    public Configurator(IConfiguration configuration, ISettingsCryptoProvider cryptoProvider) : this(configuration)
    {
        CryptoProvider = cryptoProvider;
    }

    public IConfiguration Configuration { get; }

    public ISettingsCryptoProvider CryptoProvider { get; }

    public string GetApiName() => Configuration.GetApiName();

    public ServiceType GetServiceType() => Configuration.GetServiceType();

    public string GetConsulUri() => Configuration.GetConsulUri();

    public Guid GetConsulToken() => Configuration.GetConsulToken();

    /// <summary>
    /// The gateway address has no getter of its own; it is the service URI for ServiceType.gateway.
    /// </summary>
    public string GetGatewayUri() => Configuration.GetServiceUri(ServiceType.gateway);
}
