/*
 * Extends the API URL provider with an access token for connecting.
 */
namespace AI.Enterprise.Configuration.Providers;

public interface IApiConnectParams : IApiUrlProvider
{
    string AccessToken { get; }
}
