using System.Net;
using AI.Enterprise.Configuration.Extensions;
using AI.Enterprise.Configuration.Providers;
using Consul;
using Microsoft.Extensions.Configuration;

namespace AI.Enterprise.Configuration.Helpers;

/// <summary>
/// Makes Consul clients for one address and token, and tells whether Consul answers.
/// </summary>
public class ConsulClientHelper
{
    private readonly string _uri;
    private readonly Guid _token;

    public ConsulClientHelper(string uri, Guid token)
    {
        _uri = uri;
        _token = token;
    }

    /// <summary>
    /// Each call makes a new client, which the caller disposes.
    /// </summary>
    public ConsulClient GetConsulClient() => new(configuration =>
    {
        configuration.Address = new Uri(_uri);
        configuration.Token = _token.ToString();
    });

    public static Task<bool> TestConnectionAsync(IConfiguration configuration) =>
        TestConnectionAsync(configuration.GetConsulUri(), configuration.GetConsulToken());

    public static Task<bool> TestConnectionAsync(IConfigurator configurator) =>
        TestConnectionAsync(configurator.GetConsulUri(), configurator.GetConsulToken());

    /// <summary>
    /// Consul counts as available when an address is set and its key-value store answers a read
    /// of the services folder, whether or not that folder holds keys.
    /// </summary>
    private static async Task<bool> TestConnectionAsync(string uri, Guid token)
    {
        if (string.IsNullOrEmpty(uri))
        {
            return false;
        }

        try
        {
            using var client = new ConsulClientHelper(uri, token).GetConsulClient();
            var result = await client.KV.Get("services");
            return result.StatusCode is HttpStatusCode.OK or HttpStatusCode.NotFound;
        }
        catch (Exception)
        {
            return false;
        }
    }
}
