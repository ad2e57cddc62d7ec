using Microsoft.Extensions.Configuration;

namespace AI.Enterprise.Configuration.Providers;

/// <summary>
/// A service's configuration with the values that its start and its clients read from it.
/// </summary>
public interface IConfigurator
{
    IConfiguration Configuration { get; }

    string GetApiName();

    ServiceType GetServiceType();

    string GetConsulUri();

    Guid GetConsulToken();

    string GetGatewayUri();
}
